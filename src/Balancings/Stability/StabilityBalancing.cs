/*
 * Holds two serialized stability integers, a starting value and a base influence cost for changes,
 * both 0 unless serialized data sets them.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Stability
{
    [Serializable]
    public class StabilityBalancing
    {
        [SerializeField] private int stabilityToStartWith;
        [SerializeField] private int stabilityChangeInfluenceBaseCosts;

        public int StabilityToStartWith => stabilityToStartWith;
        public int StabilityChangeInfluenceBaseCosts => stabilityChangeInfluenceBaseCosts;
        
        public StabilityBalancing()
        {
            
        }
    }
}
