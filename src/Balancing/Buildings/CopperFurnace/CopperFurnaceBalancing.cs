/*
 * Copper furnace settings: storage capacities, one production cycle's inputs, duration and output,
 * plus task values.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CopperFurnace
{
    [Serializable]
    public class CopperFurnaceBalancing : BuildingBalancing
    {
        /// <summary>
        /// With the defaults, ore storage of 10 at 1 per cycle and wood storage of 250 at 25 per
        /// cycle each cover exactly 10 cycles.
        /// </summary>
        [SerializeField] private int copperOreStorageCapacity = 10;
        [SerializeField] private int woodStorageCapacity = 250;

        /// <summary>
        /// `Header` only adds an inspector label above this field. It does not change
        /// serialization.
        /// </summary>
        [SerializeField, Header("Production Cycle")]
        private int requiredCopperOrePerProductionCycle = 1;
        [SerializeField] private int requiredWoodPerProductionCycle = 25;
        /// <summary>
        /// The default is 120. No unit is stated in this class.
        /// </summary>
        [SerializeField] private int productionTime = 120;
        [SerializeField] private int producedCopperPerProductionCycle = 1;

        [SerializeField] private CopperFurnaceTaskBalancing task = new CopperFurnaceTaskBalancing();

        public int CopperOreStorageCapacity => copperOreStorageCapacity;

        public int WoodStorageCapacity => woodStorageCapacity;

        public int RequiredCopperOrePerProductionCycle => requiredCopperOrePerProductionCycle;

        public int RequiredWoodPerProductionCycle => requiredWoodPerProductionCycle;

        public int ProductionTime => productionTime;

        public int ProducedCopperPerProductionCycle => producedCopperPerProductionCycle;

        public CopperFurnaceTaskBalancing Task => task;
    }
}
