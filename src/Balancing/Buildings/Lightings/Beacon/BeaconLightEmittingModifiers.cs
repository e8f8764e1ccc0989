/*
 * Light-emission modifiers bound to `BuildingType.Beacon` via the base constructor.
 */
using System;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Beacon
{
    [Serializable]
    public class BeaconLightEmittingModifiers : LightEmittingModifiers
    {
        public BeaconLightEmittingModifiers() : base(BuildingType.Beacon)
        {
        }
    }
}
