/*
 * Crop farm modifier set holding task modifiers, bound to `BuildingType.CropFarm` via the base
 * constructor.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CropFarm
{
    [Serializable]
    public class CropFarmModifiers : BuildingModifiers
    {
        [SerializeField] private CropFarmTaskModifiers task = new CropFarmTaskModifiers();

        public CropFarmModifiers() : base(BuildingType.CropFarm)
        {
        }

        public CropFarmTaskModifiers Task => task;
    }
}
