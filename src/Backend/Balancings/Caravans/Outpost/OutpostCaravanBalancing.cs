/*
 * Adds an outpost-only capacity, defaulting to 12, to the shared caravan balancing fields.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans.Outpost
{
    [Serializable]
    public class OutpostCaravanBalancing : CaravanBalancing
    {
        [SerializeField]
        private int capacity = 12;
        
        public int Capacity => capacity;
    }
}
