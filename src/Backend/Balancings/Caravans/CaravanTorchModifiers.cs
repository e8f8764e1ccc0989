/*
 * Torch modifiers for a caravan type: the constructor assigns light intensity and radius
 * modification objects that are keyed by caravan attributes and the given type.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Balancings.Light;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans
{
    [Serializable]
    public class CaravanTorchModifiers : TorchModifiers
    {
        public CaravanTorchModifiers(CaravanType type)
        {
            LightModifications = new SinglePropertyIntModifications<LightEmittingModifiers>(
                CaravanAttributeType.TorchLightIntensity, type, nameof(LightIntensityOffset),
                m => m.LightIntensityOffset);
            // Radius uses its own attribute, TorchLightRadius, so it is registered apart from
            // intensity.
            RadiusModifications = new SinglePropertyIntModifications<LightEmittingModifiers>(
                CaravanAttributeType.TorchLightRadius, type, nameof(RadiusOffset),
                m => m.RadiusOffset);
        }
    }
}
