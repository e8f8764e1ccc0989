/*
 * Holds serialized quadrant tuning: an exploration rate limited to the range 0 to 1, a resource
 * bundle and a list of influence costs for outpost caravans, and an immigration spawn radius. All
 * of these are exposed read-only.
 */
using System;
using NaughtyAttributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Quadrants
{
    [Serializable]
    public class QuadrantsBalancing
    {
        [SerializeField] [Range(0f, 1f)] private float explorationRateToSendCaravan = 0.5f;
        [SerializeField] private ResourcesToUnlockQuadrant resourcesForOutpostCaravan = new();
        [SerializeField] [InfoBox("If there are less than 6 costs, the last element will be used for all remaining costs.")] private int[] influenceToSendOutpostCaravanCosts = { 50, 75, 100, 125, 150, 175 };
        
        [Header("Immigration")]
        [SerializeField] private int immigrationSpawnRadius = 2;

        public float ExplorationRateToSendCaravan => explorationRateToSendCaravan;
        public ResourcesToUnlockQuadrant ResourcesForOutpostCaravan => resourcesForOutpostCaravan;
        /// <summary>
        /// Returns the stored array itself, so writing into it changes the costs every later reader
        /// sees. This getter applies no fallback when there are fewer than six entries.
        /// </summary>
        public int[] InfluenceToSendOutpostCaravanCosts => influenceToSendOutpostCaravanCosts;
        public int ImmigrationSpawnRadius => immigrationSpawnRadius;
    }
}
