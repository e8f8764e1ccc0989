/*
 * Implements IGrowingResourceModifiers for one kind of growing resource with two adjustable
 * values: a no-growth switch and a growth-probability multiplier. The constructor builds both
 * modification objects from the same category id. Each getter passes its serialized base value to
 * the matching object's Calculate.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.GrowingResources
{
    [Serializable]
    public class GrowingResourceModifiers : IGrowingResourceModifiers
    {
        public GrowingResourceModifiers(ModifierCategoryId noGrowthModifierCategoryId)
        {
            // Each lambda points back at one of this class's own getters, naming the property its
            // modification object adjusts.
            NoGrowthModifications = new BoolModifications<GrowingResourceModifiers>(noGrowthModifierCategoryId, nameof(NoGrowth), m => m.NoGrowth);
            GrowthPMultiplierModifications =
                new SinglePropertyFloatModifications<GrowingResourceModifiers>(noGrowthModifierCategoryId, nameof(GrowthPMultiplier), m => m.GrowthPMultiplier);
        }

        public IBoolModifications NoGrowthModifications { get; }
        public ISinglePropertyFloatModifications GrowthPMultiplierModifications { get; }

        /// <summary>
        /// Defaults to false, so an unmodified resource keeps growing.
        /// </summary>
        [SerializeField]
        private bool noGrowth;

        [Enabling(ModificationEffectTrend.NegativeIsGood)]
        public bool NoGrowth => NoGrowthModifications.Calculate(noGrowth);

        [SerializeField]
        private float growthPMultiplier = 1f;

        /// <summary>
        /// The base is 1 unless set in the inspector, so without modifications the growth
        /// probability is left unscaled.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float GrowthPMultiplier => GrowthPMultiplierModifications.Calculate(growthPMultiplier);
    }
}
