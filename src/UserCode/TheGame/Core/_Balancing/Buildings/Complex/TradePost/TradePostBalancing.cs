/*
 * Holds TradePost balancing and modifier data for Unity serialization, each exposing its task
 * settings through a read-only property over a serialized, inline-initialized field.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.TradePost
{
    [System.Serializable]
    public class TradePostBalancing : BuildingBalancing
    {
        public TradePostTaskBalancing Task => task;

        [SerializeField]
        private TradePostTaskBalancing task = new TradePostTaskBalancing();
    }

    [System.Serializable]
    public class TradePostModifiers : BuildingModifiers
    {
        public TradePostTaskModifiers Task => task;

        [SerializeField]
        private TradePostTaskModifiers task = new TradePostTaskModifiers();

        /// <summary>
        /// Passes the TradePost building type to the base modifiers constructor.
        /// </summary>
        public TradePostModifiers() : base(Models.Buildings.BuildingType.TradePost) { }
    }
}
