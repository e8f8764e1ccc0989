/*
 * Fire modifiers: an additive spiritual points gain per wood burned, and light emission modifiers
 * bound to BuildingType.TheFire, both on top of the shared building modifiers.
 */
using UnityEngine;

using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.Buildings.Lightings;

namespace RALVALOR.Core.Balancings.Buildings.TheFire
{
    /// <summary>
    /// Adds nothing but a parameterless constructor that passes BuildingType.TheFire to the
    /// LightEmittingModifiers base, so a field initializer can create it with a plain new.
    /// </summary>
    [System.Serializable]
    public class TheFireLightEmittingModifiers : LightEmittingModifiers
    {
        public TheFireLightEmittingModifiers() : base(BuildingType.TheFire) { }
    }

    [System.Serializable]
    public class TheFireModifiers : BuildingModifiers, IHasLightEmittingModifiers
    {
        /// <summary>
        /// Declared as a public field and built without a building type. Its selector reads the
        /// calculated property.
        /// </summary>
        public ISinglePropertyFloatModifications SpiritualPointsGainedPerWoodBurnedModifications = new SinglePropertyFloatModifications<TheFireModifiers>(
            ModifierCategoryId.SpiritualPointsGainedPerWoodBurned, nameof(SpiritualPointsGainedPerWoodBurned), m => m.SpiritualPointsGainedPerWoodBurned
        );

        [SerializeField]
        private float spiritualPointsGainedPerWoodBurned;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float SpiritualPointsGainedPerWoodBurned => SpiritualPointsGainedPerWoodBurnedModifications.Calculate(spiritualPointsGainedPerWoodBurned);

        public LightEmittingModifiers LightEmitting => lightEmitting;

        /// <summary>
        /// The field holds the subclass so its initializer supplies the building type, while
        /// LightEmitting exposes it as the base type.
        /// </summary>
        [SerializeField]
        private TheFireLightEmittingModifiers lightEmitting = new TheFireLightEmittingModifiers();

        public TheFireModifiers() : base(BuildingType.TheFire) { }
    }
}
