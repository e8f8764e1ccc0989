/*
 * Serializable record of one building upgrade's saved state: its type, which serves as the
 * record's key, and how many times it has been unlocked.
 */
using System;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades
{
    [Serializable]
    public class BuildingUpgradeDto : IDto<BuildingUpgradeType>
    {
        /// <summary>
        /// Unity serializes these private fields, while the getters below give other code read-only
        /// access.
        /// </summary>
        [SerializeField] private BuildingUpgradeType id;
        [SerializeField] private int numberOfUnlocks;
        public BuildingUpgradeType Id => id;
        public int NumberOfUnlocks => numberOfUnlocks;

        /// <summary>
        /// A parameterless constructor lets a serializer create the object before it fills in the
        /// fields.
        /// </summary>
        public BuildingUpgradeDto()
        {
        }

        public BuildingUpgradeDto(BuildingUpgradeType id, int numberOfUnlocks)
        {
            this.id = id;
            this.numberOfUnlocks = numberOfUnlocks;
        }
    }
}
