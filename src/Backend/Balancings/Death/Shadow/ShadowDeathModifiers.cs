/*
 * Modifiers for shadow death probability. The multiplier and offset share one FloatModifications
 * object keyed only by TribeAttributeType.ShadowDeath; each passes its own property name and
 * serialized base to Calculate, so one object serves both values. The fear-based multiplier has a
 * separate single-property object under its own attribute.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death.Shadow
{
    [Serializable]
    public class ShadowDeathModifiers
    {
        [SerializeField]
        private float probabilityMultiplier = 1f;
        [SerializeField]
        private float probabilityOffset;
        /// <summary>
        /// Unlike the other multiplier, this base defaults to 0 rather than 1.
        /// </summary>
        [SerializeField]
        private float probabilityMultiplierPerTribeFearOverTwentyFive;
        
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ProbabilityMultiplier => ProbabilityModifications.Calculate(nameof(ProbabilityMultiplier), probabilityMultiplier);
        /// <summary>
        /// The offset is a float rather than an int and, like the multiplier, is tagged
        /// NegativeIsGood.
        /// </summary>
        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public float ProbabilityOffset => ProbabilityModifications.Calculate(nameof(ProbabilityOffset), probabilityOffset);
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ProbabilityMultiplierPerTribeFearOverTwentyFive => ProbabilityMultiplierPerTribeFearOverTwentyFiveModifications.Calculate(probabilityMultiplierPerTribeFearOverTwentyFive);
        
        public IFloatModifications<ShadowDeathModifiers> ProbabilityModifications { get; } = new FloatModifications<ShadowDeathModifiers>(
            TribeAttributeType.ShadowDeath);
        public ISinglePropertyFloatModifications ProbabilityMultiplierPerTribeFearOverTwentyFiveModifications { get; } = new SinglePropertyFloatModifications<ShadowDeathModifiers>(
            TribeAttributeType.ShadowDeathProbabilityMultiplierPerTribeFearOverTwentyFive, nameof(ProbabilityMultiplierPerTribeFearOverTwentyFive), m => m.ProbabilityMultiplierPerTribeFearOverTwentyFive);
    }
}
