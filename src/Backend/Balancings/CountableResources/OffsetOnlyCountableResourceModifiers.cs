/*
 * Countable-resource modifiers that support only a resource count offset. The constructor
 * registers one int modifications object under the ResourceCount category for the given building
 * type, and ResourceCountOffset passes the serialized base to it on every read. The growth-related
 * values and their modification getters throw ArgumentException on access.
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
    public class OffsetOnlyCountableResourceModifiers : ICountableResourceModifiers
    {
        [SerializeField]
        private int resourceCountOffset;
        
        public OffsetOnlyCountableResourceModifiers(BuildingType buildingType)
        {
            // Uses the same category and property name that CountableResourceModifiers uses for
            // its count offset.
            ResourceCountOffsetModifications = new SinglePropertyIntModifications<CountableResourceModifiers>(
                ModifierCategoryId.ResourceCount, buildingType, nameof(ResourceCountOffset), m => m.ResourceCountOffset);
        }
        
        /// <summary>
        /// These throw on every access, so only the count offset path is usable.
        /// </summary>
        public ISinglePropertyFloatModifications GrowthTimeMultiplierModifications =>
            throw new ArgumentException("Can not add modifications to " + nameof(NoGrowthCountableResourceModifiers));
        public IBoolModifications NoGrowthModifications =>
            throw new ArgumentException("Can not add modifications to " + nameof(NoGrowthCountableResourceModifiers));
        public ISinglePropertyIntModifications ResourceCountOffsetModifications { get; }

        public bool NoGrowth => throw new ArgumentException("Can not call " + nameof(NoGrowth) + " on " + nameof(NoGrowthCountableResourceModifiers));
        public float GrowthTimeMultiplier => throw new ArgumentException("Can not call " + nameof(GrowthTimeMultiplier) + " on " + nameof(NoGrowthCountableResourceModifiers));

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ResourceCountOffset => ResourceCountOffsetModifications.Calculate(resourceCountOffset);
    }
}
