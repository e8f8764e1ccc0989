/*
 * Collects the serialized base values that apply to all buildings at once: costs, production
 * outcome, research output, production time and a refund offset. Each is returned through the
 * Calculate method of its own modifications object. Costs is keyed by a TribeAttributeType, while
 * the other four use ModifierCategoryId values, so the keys come from two separate enumerations.
 * Light-emitting settings live in a nested AllBuildingsLightEmittingModifiers instance that this
 * class only passes through. Every computed property is recalculated on each read.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings
{
    [Serializable]
    public class AllBuildingsModifiers
    {
        [UnityEngine.SerializeField]
        private float costsMultiplier = 1f;

        [UnityEngine.SerializeField]
        private float productionOutcomeMultiplier = 1f;

        [UnityEngine.SerializeField]
        private float researchPointsOutcomeMultiplier = 1f;

        [UnityEngine.SerializeField]
        private float productionTimeMultiplier = 1f;

        /// <summary>
        /// Has no initializer, so the refund offset starts at 0 while the four multipliers above
        /// start at 1.
        /// </summary>
        [UnityEngine.SerializeField]
        private float refundFractionOffset;

        /// <summary>
        /// Initialized inline, so the nested settings object exists before any serialized data is
        /// applied.
        /// </summary>
        [UnityEngine.SerializeField]
        private AllBuildingsLightEmittingModifiers lightEmitting = new AllBuildingsLightEmittingModifiers();
        
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float CostsMultiplier => CostsMultiplierModifications.Calculate(costsMultiplier);
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ProductionOutcomeMultiplier => ProductionOutcomeModifications.Calculate(productionOutcomeMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ResearchPointsOutcomeMultiplier => ResearchPointsOutcomeModifications.Calculate(researchPointsOutcomeMultiplier);

        /// <summary>
        /// Marked NegativeIsGood like the cost multiplier, whereas the two outcome multipliers
        /// above and the refund offset below are PositiveIsGood.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ProductionTimeMultiplier => ProductionTimeModifications.Calculate(productionTimeMultiplier);
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)] 
        public float RefundFractionOffset => RefundFractionModifications.Calculate(refundFractionOffset);

        /// <summary>
        /// The lambda reads the computed CostsMultiplier property, so it sees modified values
        /// rather than the raw costsMultiplier field.
        /// </summary>
        public ISinglePropertyFloatModifications CostsMultiplierModifications { get; } = new SinglePropertyFloatModifications<AllBuildingsModifiers>(
            TribeAttributeType.BuildingCosts,
            nameof(CostsMultiplier),
            m => m.CostsMultiplier
        );

        public ISinglePropertyFloatModifications ProductionOutcomeModifications { get; } = new SinglePropertyFloatModifications<AllBuildingsModifiers>(
            ModifierCategoryId.TaskProductionOutcome,
            nameof(ProductionOutcomeMultiplier),
            m => m.ProductionOutcomeMultiplier
        );

        public ISinglePropertyFloatModifications ResearchPointsOutcomeModifications { get; } = new SinglePropertyFloatModifications<AllBuildingsModifiers>(
            ModifierCategoryId.TaskResearchPointsOutcome,
            nameof(ResearchPointsOutcomeMultiplier),
            m => m.ResearchPointsOutcomeMultiplier
        );

        /// <summary>
        /// Declared as a public field rather than a get-only property like the three above, so it
        /// can be replaced after construction; RefundFractionModifications below is declared the
        /// same way.
        /// </summary>
        public ISinglePropertyFloatModifications ProductionTimeModifications = new SinglePropertyFloatModifications<AllBuildingsModifiers>(
            ModifierCategoryId.TaskProductionTime,
            nameof(ProductionTimeMultiplier),
            m => m.ProductionTimeMultiplier
        );
        
        public ISinglePropertyFloatModifications RefundFractionModifications = new SinglePropertyFloatModifications<AllBuildingsModifiers>(
            ModifierCategoryId.RefundFraction,
            nameof(RefundFractionOffset),
            m => m.RefundFractionOffset
        );

        /// <summary>
        /// Modifiers for light emitting feature of the building.
        /// </summary>
        public AllBuildingsLightEmittingModifiers LightEmitting => lightEmitting;
    }
}
