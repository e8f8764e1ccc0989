/*
 * Holds the copper furnace's tunable modifiers: a serialized base multiplier for wood per
 * production cycle, plus task modifiers. The public multiplier is computed on each read by passing
 * that base through a modifications object built in the constructor.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;
using BuildingType = RALVALOR.Core.Models.Buildings.BuildingType;

namespace RALVALOR.Core.Balancings.Buildings.CopperFurnace
{
    [Serializable]
    public class CopperFurnaceModifiers : BuildingModifiers
    {
        /// <summary>
        /// Serialized base value passed into Calculate; defaults to 1.
        /// </summary>
        [SerializeField] private float requiredWoodPerProductionCycleMultiplier = 1;
        [SerializeField] private CopperFurnaceTaskModifiers task = new CopperFurnaceTaskModifiers();

        public ISinglePropertyFloatModifications RequiredWoodPerProductionCycleModifications { get; }
        
        public CopperFurnaceModifiers() : base(BuildingType.CopperFurnace)
        {
            // Registered under the wood-requirement category and furnace type, with the property's
            // name and a getter.
            RequiredWoodPerProductionCycleModifications = new SinglePropertyFloatModifications<CopperFurnaceModifiers>
            (ModifierCategoryId.CopperFurnaceWoodRequirement ,Models.Buildings.BuildingType.CopperFurnace, 
                nameof(RequiredWoodPerProductionCycleMultiplier), m => m.RequiredWoodPerProductionCycleMultiplier);
        }
        
        /// <summary>
        /// Multiplicative value where a lower result counts as an improvement.
        /// </summary>
        [Attributes.Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float RequiredWoodPerProductionCycleMultiplier => RequiredWoodPerProductionCycleModifications.Calculate(requiredWoodPerProductionCycleMultiplier);

        public CopperFurnaceTaskModifiers Task => task;
    }
}
