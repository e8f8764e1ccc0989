/*
 * Serialized harvest timing and yields for the crop farm task.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CropFarm
{
    [Serializable]
    public class CropFarmTaskBalancing
    {
        [SerializeField] private int harvestCropTicks = 15;
        [SerializeField] private int numberOfCropsPerHarvest = 1;

        /// <summary>
        /// With the defaults, one harvest gives 1 crop, which equals 3 food.
        /// </summary>
        [SerializeField] private int amountOfFoodPerCrop = 3;

        public int HarvestCropTicks => harvestCropTicks;
        public int NumberOfCropsPerHarvest => numberOfCropsPerHarvest;

        public int AmountOfFoodPerCrop => amountOfFoodPerCrop;
    }
}
