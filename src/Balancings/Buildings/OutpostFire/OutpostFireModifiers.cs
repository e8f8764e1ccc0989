/*
 * Modifiers for the outpost fire: they tag the shared building modifiers with the building type
 * and expose the fire's own light-emitting modifiers through the base-typed LightEmitting
 * property.
 */
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.OutpostFire
{
    [System.Serializable]
    public class OutpostFireModifiers : BuildingModifiers, IHasLightEmittingModifiers
    {
        [SerializeField] private OutpostFireLightEmittingModifiers lightEmitting = new();
        public LightEmittingModifiers LightEmitting => lightEmitting;

        public OutpostFireModifiers() : base(BuildingType.OutpostFire)
        {
        }
    }
}
