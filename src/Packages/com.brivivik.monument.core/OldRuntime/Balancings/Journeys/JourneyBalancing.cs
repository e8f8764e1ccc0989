/*
 * Holds the journey tuning values as Unity-serialized fields with their defaults and exposes each
 * one through a read-only property, so other code can read them but cannot change them at runtime;
 * the stats-change settings sit in their own nested object.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Journeys
{
    [Serializable]
    public class JourneyBalancing
    {
        [SerializeField]
        private int ticksBetweenSteps = 480;

        [Header("Inventory and Rewards")]
        [SerializeField]
        private int inventoryNumberOfSlots = 6;

        [SerializeField]
        private int capacityPerInventoryResourceSlot = 12;

        [SerializeField]
        private int rewardsNumberOfSlots = 4;

        [SerializeField]
        private int capacityPerRewardsResourceSlot = 1000;

        /// <summary>
        /// Initialised here so that a freshly constructed instance already returns a non-null
        /// StatsChanges before any serialized data is applied.
        /// </summary>
        [SerializeField]
        private JourneyStatsChangesBalancing statsChanges = new();

        public int TicksBetweenSteps => ticksBetweenSteps;

        public int InventoryNumberOfSlots => inventoryNumberOfSlots;
        public int RewardsNumberOfSlots => rewardsNumberOfSlots;
        public int CapacityPerInventoryResourceSlot => capacityPerInventoryResourceSlot;
        public int CapacityPerRewardsResourceSlot => capacityPerRewardsResourceSlot;
        public JourneyStatsChangesBalancing StatsChanges => statsChanges;
    }
}
