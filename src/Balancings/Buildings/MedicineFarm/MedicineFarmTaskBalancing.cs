/*
 * Serialized timing and yield settings for the medicine farm task, each a private field with an
 * inspector default and a read-only property.
 */
using System;
using RALVALOR.Core.Models.Medicine;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm
{
    [Serializable]
    public class MedicineFarmTaskBalancing
    {
        /// <summary>
        /// Durations are counted in ticks, with defaults of 40 for preparing medicine and 20 for
        /// harvesting a resource.
        /// </summary>
        [SerializeField] private int prepareMedicineTicks = 40;
        public int PrepareMedicineTicks => prepareMedicineTicks;

        [SerializeField] private int harvestResourceTicks = 20;
        public int HarvestResourceTicks => harvestResourceTicks;

        [SerializeField] private int numberOfResourcesPerHarvest = 1;
        public int NumberOfResourcesPerHarvest => numberOfResourcesPerHarvest;

        [SerializeField] private int numberOfMedicinePerResource = 1;
        public int NumberOfMedicinePerResource => numberOfMedicinePerResource;
    }
}
