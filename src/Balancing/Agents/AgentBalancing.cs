/*
 * Holds agent tuning values that Unity serializes from private fields, and exposes each one as a
 * read-only property.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents
{
    [Serializable]
    public class AgentBalancing
    {
        [SerializeField] private int bagCapacity = 50;
        [SerializeField] private int exploreRadius = 1;
        [SerializeField] private int checkDisappearingChanceEveryNthTick = 20;

        public int BagCapacity => bagCapacity;
        public int ExploreRadius => exploreRadius;
        
        /// <summary>
        /// The field initializers only seed new instances, so serialized data in an asset replaces
        /// values such as 20 here.
        /// </summary>
        public int CheckDisappearingChanceEveryNthTick => checkDisappearingChanceEveryNthTick;
    }
}
