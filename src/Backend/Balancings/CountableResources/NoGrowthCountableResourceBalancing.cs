/*
 * Balancing for resources that never grow: HasGrowth is always false and GrowthTicks is 0, so only
 * the maximum, default 20, is configurable.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    [Serializable]
    public class NoGrowthCountableResourceBalancing : ICountableResourceBalancing
    {
        [Range(0, 20)]
        public int maximumNumberOfResources = 20;
        
        public bool HasGrowth => false;
        public int GrowthTicks => 0;
        public int MaximumNumberOfResources => maximumNumberOfResources;
    }
}
