/*
 * Holds modifiable stability rules: an additive offset, a cost multiplier for stability changes
 * and three switches. Each is recomputed on read by passing its serialized base to a modifications
 * object keyed by a tribe attribute type. The switches go through BoolModifications rather than
 * numeric modifications and are marked with Enabling attributes.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Stability
{
    [System.Serializable]
    public class StabilityModifiers
    {
        [SerializeField] private int stabilityOffset;
        /// <summary>
        /// This field name differs from its property, ChangeCostsMultiplier, and renaming the field
        /// would drop stored values.
        /// </summary>
        [SerializeField] private float changeInfluenceCostsMultiplier = 1f;
        /// <summary>
        /// All three switches default to false, the offset defaults to 0 and the multiplier
        /// defaults to 1.
        /// </summary>
        [SerializeField] private bool cannotBecomeNegative;
        [SerializeField] private bool changeCostsAgentLoss;
        [SerializeField] private bool panicSetsBaseStabilityToZero;
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int StabilityOffset => StabilityOffsetModifications.Calculate(stabilityOffset);
        public ISinglePropertyIntModifications StabilityOffsetModifications { get; } = 
            new SinglePropertyIntModifications<StabilityModifiers>(
            TribeAttributeType.Stability, 
            nameof(StabilityOffset), 
            m => m.StabilityOffset);
        
        /// <summary>
        /// Marked NegativeIsGood, so a lower multiplier, for example 0.5 instead of 1, is rated as
        /// an improvement.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ChangeCostsMultiplier => ChangeCostsMultiplierModifications.Calculate(changeInfluenceCostsMultiplier);
        public ISinglePropertyFloatModifications ChangeCostsMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<StabilityModifiers>(
            TribeAttributeType.StabilityChangeCosts, 
            nameof(ChangeCostsMultiplier), 
            m => m.ChangeCostsMultiplier);
        
        /// <summary>
        /// Rated AlwaysGood, while the other two switches are rated Neutral.
        /// </summary>
        [Enabling(ModificationEffectTrend.AlwaysGood)]
        public bool CannotBecomeNegative => CannotBecomeNegativeModifications.Calculate(cannotBecomeNegative);
        public IBoolModifications CannotBecomeNegativeModifications { get; } = 
            new BoolModifications<StabilityModifiers>(
            TribeAttributeType.StabilityCannotBecomeNegative, 
            nameof(CannotBecomeNegative), 
            m => m.CannotBecomeNegative);
        
        /// <summary>
        /// Marked with a Neutral trend, so turning this on is rated neither good nor bad.
        /// </summary>
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool ChangeCostsAgentLoss => ChangeCostsAgentLossModifications.Calculate(changeCostsAgentLoss);
        public IBoolModifications ChangeCostsAgentLossModifications { get; } = 
            new BoolModifications<StabilityModifiers>(
            TribeAttributeType.StabilityChangeCostsAgentLoss, 
            nameof(ChangeCostsAgentLoss), 
            m => m.ChangeCostsAgentLoss);
        
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool PanicSetsBaseStabilityToZero => PanicSetsBaseStabilityToZeroModifications.Calculate(panicSetsBaseStabilityToZero);
        public IBoolModifications PanicSetsBaseStabilityToZeroModifications { get; } = 
            new BoolModifications<StabilityModifiers>(
            TribeAttributeType.PanicSetsBaseStabilityToZero, 
            nameof(PanicSetsBaseStabilityToZero), 
            m => m.PanicSetsBaseStabilityToZero);
    }
}
