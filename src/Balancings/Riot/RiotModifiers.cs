/*
 * Holds three modifiable riot values: an additive threshold offset and multipliers for positive
 * and negative change. Each is recomputed on every read by passing its serialized base to a
 * modifications object keyed by a tribe attribute type.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Balancings.Riot
{
    [System.Serializable]
    public class RiotModifiers
    {
        /// <summary>
        /// The base offset defaults to 0, and both change multipliers default to 1.
        /// </summary>
        [SerializeField] private float thresholdOffset;
        [SerializeField] private float positiveChangeMultiplier = 1f;
        [SerializeField] private float negativeChangeMultiplier = 1f;
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float ThresholdOffset => ThresholdOffsetModifications.Calculate(thresholdOffset);
        public ISinglePropertyFloatModifications ThresholdOffsetModifications { get; } = 
            new SinglePropertyFloatModifications<RiotModifiers>(
            TribeAttributeType.RiotThreshold, 
            nameof(ThresholdOffset), 
            m => m.ThresholdOffset);
        
        /// <summary>
        /// The trends run opposite to the names: growth in the positive-change multiplier counts as
        /// bad and growth in the negative-change multiplier counts as good. Swapping the attributes
        /// would invert how effects are rated.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float PositiveChangeMultiplier => PositiveChangeMultiplierModifications.Calculate(positiveChangeMultiplier);
        public ISinglePropertyFloatModifications PositiveChangeMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<RiotModifiers>(
            TribeAttributeType.RiotPositiveChangeMultiplier, 
            nameof(PositiveChangeMultiplier), 
            m => m.PositiveChangeMultiplier);
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float NegativeChangeMultiplier => NegativeChangeMultiplierModifications.Calculate(negativeChangeMultiplier);
        public ISinglePropertyFloatModifications NegativeChangeMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<RiotModifiers>(
            TribeAttributeType.RiotNegativeChangeMultiplier, 
            nameof(NegativeChangeMultiplier), 
            m => m.NegativeChangeMultiplier);
    }
}
