/*
 * Holds one growth-probability multiplier for a building type. Its serialized base value, 1 by
 * default, goes through a modifications object each time it is read. The constructor binds that
 * object to a modifier category, a building type and the GrowthPMultiplier property. The
 * constructor must therefore have run before the property is read.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.GrowingResources
{
    [Serializable]
    public class GrowingResourceBuildingAreaModifiers
    {
        public GrowingResourceBuildingAreaModifiers(ModifierCategoryId modifierCategoryId, BuildingType buildingType)
        {
            GrowthPMultiplierModifications = new SinglePropertyFloatModifications<GrowingResourceBuildingAreaModifiers>(modifierCategoryId,
                buildingType, nameof(GrowthPMultiplier), m => m.GrowthPMultiplier);
        }

        public ISinglePropertyFloatModifications GrowthPMultiplierModifications { get; }

        [SerializeField]
        private float growthPMultiplier = 1f;

        /// <summary>
        /// Recomputed from the stored base on every access; nothing is cached here.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float GrowthPMultiplier => GrowthPMultiplierModifications.Calculate(growthPMultiplier);
    }
}
