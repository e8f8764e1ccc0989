/*
 * Serialized per-route quantities for furnace deliveries and supplies, exposed read-only.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CopperFurnace
{
    [Serializable]
    public class CopperFurnaceTaskBalancing
    {
        [SerializeField] private int copperPerDeliverRoute = 1;
        [SerializeField] private int copperOrePerSupplyRoute = 1;
        /// <summary>
        /// The default of 25 matches the furnace's default of 25 wood per cycle, so one supply
        /// route fills one cycle.
        /// </summary>
        [SerializeField] private int woodPerSupplyRoute = 25;

        public int CopperPerDeliverRoute => copperPerDeliverRoute;

        public int CopperOrePerSupplyRoute => copperOrePerSupplyRoute;

        public int WoodPerSupplyRoute => woodPerSupplyRoute;
    }
}
