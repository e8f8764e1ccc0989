/*
 * Task modifier set bound to `BuildingType.CropFarm`.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.CropFarm
{
    [Serializable]
    public class CropFarmTaskModifiers : TaskModifiers
    {
        public CropFarmTaskModifiers() : base(BuildingType.CropFarm)
        {
        }
    }
}
