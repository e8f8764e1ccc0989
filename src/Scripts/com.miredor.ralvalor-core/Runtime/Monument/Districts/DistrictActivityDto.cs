/*
 * Serializable snapshot of a district activity. It stores the optional district as a presence flag
 * plus a plain enum field, so the serializer only sees simple fields, and the DistrictActivity
 * property rebuilds the Optional from them.
 */
using System;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts
{
    [Serializable]
    public class DistrictActivityDto : IDto
    {
        [SerializeField] private bool hasActiveDistrict;
        [SerializeField] private MonumentDistrictType district;
        [SerializeField] private int remainingChangeCooldown;

        public DistrictActivityDto()
        {
        }

        public DistrictActivityDto(Optional<MonumentDistrictType> districtActivity, int remainingChangeCooldown)
        {
            hasActiveDistrict = districtActivity.IsPresent;
            // When nothing is active, the enum holds its default value, and reads ignore it
            // because the flag is false.
            district = hasActiveDistrict ? districtActivity.Value : default(MonumentDistrictType);
            this.remainingChangeCooldown = remainingChangeCooldown;
        }

        public int RemainingChangeCooldown => remainingChangeCooldown;

        public Optional<MonumentDistrictType> DistrictActivity
            => hasActiveDistrict ? Optional.OfEnum(district) : Optional<MonumentDistrictType>.Empty;
    }
}
