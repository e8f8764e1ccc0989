/*
 * Serializable value that identifies a sector by its quadrant and its index within that quadrant.
 * Two ids are equal when both parts match. The hash combines the quadrant, cast to int, with the
 * index, which keeps equal ids hashing alike when used as dictionary or repository keys.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Sectors
{
    [Serializable]
    public struct SectorId
    {
        [SerializeField] private QuadrantId quadrantId;
        [SerializeField] private int sectorIndex;

        public QuadrantId QuadrantId => quadrantId;

        public int SectorIndex => sectorIndex;

        public SectorId(QuadrantId quadrantId, int sectorIndex)
        {
            this.quadrantId = quadrantId;
            this.sectorIndex = sectorIndex;
        }

        #region Auto-generated
        public bool Equals(SectorId other)
        {
            return quadrantId == other.quadrantId && sectorIndex == other.sectorIndex;
        }

        public override bool Equals(object obj)
        {
            return obj is SectorId other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine((int)quadrantId, sectorIndex);
        }
        #endregion
    }
}
