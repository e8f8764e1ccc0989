/*
 * Locust hive settings: hive health, plus a minimum and maximum spawn distance for the center
 * quadrant and a separate pair for outpost quadrants. GetMinDistanceForQuadrant and
 * GetMaxDistanceForQuadrant pick a pair by asking whether the QuadrantId is an outpost quadrant.
 * Callers therefore pass the quadrant and do not branch themselves. Maximums stored as 0 or below
 * come back as int.MaxValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NaughtyAttributes;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Disasters.Locust
{
    [Serializable]
    public class LocustBalancing
    {
        [Header("Hives")]
        [SerializeField]
        private float hiveHealth = 100;
        public float HiveHealth => hiveHealth;
        
        [Header("Center Quadrant Spawning")]
        [InfoBox("The distance is based on the center tile of the hive, which is the bottom middle tile. (Hive shape is an upside down triangle)." +
                 " When adjusting the distances, keep in mind that the hives can therefore spawn 1 tile further than the max distance and 1 tile closer than the min distance.")]
        [SerializeField]
        private int minDistanceFromCenterQuadrantCenter = 5;
        /// <summary>
        /// The minimum is returned exactly as stored, with no special handling for zero or negative
        /// values.
        /// </summary>
        public int MinDistanceFromCenterQuadrantCenter => minDistanceFromCenterQuadrantCenter;
        
        [Tooltip("Set to >0 for no max distance.")]
        [SerializeField]
        private int maxDistanceFromCenterQuadrantCenter = 25;
        /// <summary>
        /// A stored value of 0 or below becomes int.MaxValue, which acts as no upper limit. For
        /// example, 25 stays 25, while 0 or -3 both give int.MaxValue.
        /// </summary>
        public int MaxDistanceFromQuadrantCenter => maxDistanceFromCenterQuadrantCenter > 0 ? maxDistanceFromCenterQuadrantCenter : int.MaxValue;
        
        [Header("Outpost Quadrant Spawning")]
        [SerializeField]
        private int minDistanceFromOutpostCenter = 5;
        public int MinDistanceFromOutpostCenter => minDistanceFromOutpostCenter;
        
        [Tooltip("Set to >0 for no max distance.")]
        [SerializeField]
        private int maxDistanceFromOutpostCenter = 25;
        /// <summary>
        /// Same rule as the center-quadrant maximum: a stored value of 0 or less yields
        /// int.MaxValue.
        /// </summary>
        public int MaxDistanceFromOutpostCenter => maxDistanceFromOutpostCenter > 0 ? maxDistanceFromOutpostCenter : int.MaxValue;

        /// <summary>
        /// Outpost quadrants read the outpost minimum; every other quadrant reads the
        /// center-quadrant minimum.
        /// </summary>
        public int GetMinDistanceForQuadrant(QuadrantId quadrantId)
        {
            return quadrantId.IsOutpostQuadrant() ? MinDistanceFromOutpostCenter : MinDistanceFromCenterQuadrantCenter;
        }
        
        /// <summary>
        /// Goes through the properties rather than the fields, so the int.MaxValue mapping applies
        /// to both quadrant kinds.
        /// </summary>
        public int GetMaxDistanceForQuadrant(QuadrantId quadrantId)
        {
            return quadrantId.IsOutpostQuadrant() ? MaxDistanceFromOutpostCenter : MaxDistanceFromQuadrantCenter;
        }
    }
}
