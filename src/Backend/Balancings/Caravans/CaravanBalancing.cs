/*
 * Serializable per-caravan tuning values exposed through read-only getters; the outpost and trade
 * caravan balancings derive from it, so each caravan kind carries these fields plus any of its
 * own.
 */
using System;
using RALVALOR.Core.Balancings.Light;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans
{
    [Serializable]
    public class CaravanBalancing
    {
        /// <summary>
        /// Defaults to 100 ticks unless serialized data sets another value.
        /// </summary>
        [SerializeField]
        private int ticksBeforeDisappearingUponArrival = 100;
        
        [SerializeField]
        private float movementTime;
        [SerializeField]
        private int exploreRadius;
        [SerializeField]
        private TorchBalancing torchBalancing;
        
        public int TicksBeforeDisappearingUponArrival => ticksBeforeDisappearingUponArrival;
        public float MovementTime => movementTime;
        public int ExploreRadius => exploreRadius;
        public TorchBalancing TorchBalancing => torchBalancing;
    }
}
