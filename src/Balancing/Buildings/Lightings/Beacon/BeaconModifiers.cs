/*
 * Beacon modifiers bound to `BuildingType.Beacon`, holding beacon-specific light-emission
 * modifiers.
 */
using System;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Beacon
{
    [Serializable]
    public class BeaconModifiers : BuildingModifiers, IHasLightEmittingModifiers
    {
        [SerializeField]
        private BeaconLightEmittingModifiers lightEmitting = new BeaconLightEmittingModifiers();
        
        public BeaconModifiers() : base(BuildingType.Beacon)
        {
            
        }

        /// <summary>
        /// Returns the beacon-specific instance typed as its base class `LightEmittingModifiers`,
        /// the type this `IHasLightEmittingModifiers` implementer exposes.
        /// </summary>
        public LightEmittingModifiers LightEmitting => lightEmitting;
    }
}
