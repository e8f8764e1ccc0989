/*
 * Serialized growth settings implementing ICountableResourceBalancing, defaulting to growth on,
 * every 5 ticks, and a maximum of 1.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    [Serializable]
    public class CountableResourceBalancing : ICountableResourceBalancing
    {
        [SerializeField]
        private bool hasGrowth = true;
        [SerializeField]
        private int growthTicks = 5;
        
        /// <summary>
        /// Public, so Unity serializes it without SerializeField; Range limits the inspector slider
        /// to 0 through 20.
        /// </summary>
        [Range(0, 20)]
        public int maximumNumberOfResources = 1;

        public bool HasGrowth => hasGrowth;
        public int GrowthTicks => growthTicks;
        public int MaximumNumberOfResources => maximumNumberOfResources;
    }
}
