/*
 * Modifier set for the copper ore mine building, tied to `BuildingType.CopperOreMine` through the
 * base constructor. It holds task modifiers and a modifiable stone-per-copper-ore value.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;
using BuildingType = RALVALOR.Core.Models.Buildings.BuildingType;

namespace RALVALOR.Core.Balancings.Buildings.CopperOreMine
{
    [Serializable]
    public class CopperOreMineModifiers : BuildingModifiers
    {
        [SerializeField] private CopperOreMineTaskModifiers task = new CopperOreMineTaskModifiers();
        
        /// <summary>
        /// Has no initializer, so a fresh instance starts at 0 until serialized data sets it.
        /// </summary>
        [SerializeField] private float stoneProducedPerCopperOreProduced;
        
        /// <summary>
        /// Registered under `CopperOreMineStonePerCopperOre`, with a selector pointing back to the
        /// computed property.
        /// </summary>
        public ISinglePropertyFloatModifications StoneProducedPerCopperOreProducedModifications { get; } = 
            new SinglePropertyFloatModifications<CopperOreMineModifiers>(ModifierCategoryId.CopperOreMineStonePerCopperOre, 
            nameof(StoneProducedPerCopperOreProduced), m => m.StoneProducedPerCopperOreProduced);

        public CopperOreMineModifiers() : base(BuildingType.CopperOreMine)
        {
        }

        public CopperOreMineTaskModifiers Task => task;
        
        /// <summary>
        /// Reading this runs the base value through `Calculate` on every access, with nothing
        /// cached.
        /// </summary>
        [Attributes.Additive(ModificationEffectTrend.PositiveIsGood)]
        public float StoneProducedPerCopperOreProduced => StoneProducedPerCopperOreProducedModifications.Calculate(stoneProducedPerCopperOreProduced);
    }
}
