/*
 * Modifiers for a countable resource attached to a building type. The constructor builds three
 * modifications objects: growth time and resource count keyed by fixed category ids plus the
 * building type, and no-growth keyed by a caller-supplied category id with no building type. Each
 * public value passes its serialized base to the matching object on every read.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    [Serializable]
    public class CountableResourceModifiers : ICountableResourceModifiers
    {
        [SerializeField]
        private int resourceCountOffset;
        [SerializeField]
        private bool noGrowth;
        [SerializeField]
        private float growthTimeMultiplier = 1f;

        /// <summary>
        /// The no-growth category is a parameter, so callers choose under which category the
        /// no-growth flag is registered, while the other two categories are fixed.
        /// </summary>
        public CountableResourceModifiers(BuildingType buildingType, ModifierCategoryId noGrowthModifierCategoryId)
        {
            GrowthTimeMultiplierModifications = new SinglePropertyFloatModifications<CountableResourceModifiers>(
                ModifierCategoryId.GrowthTime, buildingType, nameof(GrowthTimeMultiplier),
                m => m.GrowthTimeMultiplier);
            
            ResourceCountOffsetModifications = new SinglePropertyIntModifications<CountableResourceModifiers>(
                ModifierCategoryId.ResourceCount, buildingType, nameof(ResourceCountOffset), m => m.ResourceCountOffset);
            
            NoGrowthModifications = new BoolModifications<CountableResourceModifiers>(
                noGrowthModifierCategoryId, nameof(NoGrowth), m => m.NoGrowth);
        }

        public ISinglePropertyFloatModifications GrowthTimeMultiplierModifications { get; }
        public IBoolModifications NoGrowthModifications { get; }
        public ISinglePropertyIntModifications ResourceCountOffsetModifications { get; }

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float GrowthTimeMultiplier => GrowthTimeMultiplierModifications.Calculate(growthTimeMultiplier);
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ResourceCountOffset => ResourceCountOffsetModifications.Calculate(resourceCountOffset);
        /// <summary>
        /// A bool tagged Enabling; the serialized value, false by default, is the base handed to
        /// its modifications object.
        /// </summary>
        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool NoGrowth => NoGrowthModifications.Calculate(noGrowth);
    }
}
