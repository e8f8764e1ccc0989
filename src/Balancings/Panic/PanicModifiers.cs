/*
 * Holds the serialized base values for panic tuning and exposes each one through a property that
 * passes its base value to the Calculate method of a matching modifications object. Each of the
 * four modifications objects is built from a tribe attribute type, the property's name and a
 * lambda that reads that property from a PanicModifiers instance. The attribute on each property
 * marks how its modifications combine (additive, multiplicative or enabling) and which direction
 * counts as good.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Panic
{
    [Serializable]
    public class PanicModifiers
    {
        [SerializeField]
        private float thresholdOffset = 0;

        [SerializeField]
        private float positiveChangeMultiplier = 1f;

        [SerializeField]
        private float negativeChangeMultiplier = 1f;

        [SerializeField]
        private bool appliesEffectsOnEnd = false;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float ThresholdOffset => ThresholdOffsetModifications.Calculate(thresholdOffset);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool AppliesEffectsOnEnd => AppliesEffectsOnEndModifications.Calculate(appliesEffectsOnEnd);

        /// <summary>
        /// NegativeIsGood here, while NegativeChangeMultiplier uses PositiveIsGood, so the two
        /// multipliers count opposite directions as good.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float PositiveChangeMultiplier => PositiveChangeMultiplierModifications.Calculate(positiveChangeMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float NegativeChangeMultiplier => NegativeChangeMultiplierModifications.Calculate(negativeChangeMultiplier);

        /// <summary>
        /// These get-only properties are created once per instance, so each getter returns the same
        /// object, and each lambda reads the calculated property rather than the serialized field.
        /// </summary>
        public ISinglePropertyFloatModifications ThresholdOffsetModifications { get; } = new SinglePropertyFloatModifications<PanicModifiers>(TribeAttributeType.PanicThreshold, nameof(ThresholdOffset), m => m.ThresholdOffset);

        public IBoolModifications AppliesEffectsOnEndModifications { get; } = new BoolModifications<PanicModifiers>(TribeAttributeType.PanicAppliesEffectsOnEnd, nameof(AppliesEffectsOnEnd), m => m.AppliesEffectsOnEnd);

        public ISinglePropertyFloatModifications PositiveChangeMultiplierModifications { get; } = new SinglePropertyFloatModifications<PanicModifiers>(TribeAttributeType.PanicPositiveChangeMultiplier, nameof(PositiveChangeMultiplier), m => m.PositiveChangeMultiplier);

        public ISinglePropertyFloatModifications NegativeChangeMultiplierModifications { get; } = new SinglePropertyFloatModifications<PanicModifiers>(TribeAttributeType.PanicNegativeChangeMultiplier, nameof(NegativeChangeMultiplier), m => m.NegativeChangeMultiplier);
    }
}
