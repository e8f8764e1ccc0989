/*
 * Crop farm settings: building balancing plus a serialized harvest task block.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CropFarm
{
    [Serializable]
    public class CropFarmBalancing : BuildingBalancing
    {
        [SerializeField] private CropFarmTaskBalancing task = new CropFarmTaskBalancing();

        public CropFarmTaskBalancing Task => task;
    }
}
