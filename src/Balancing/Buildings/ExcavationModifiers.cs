/*
 * Excavation modifier set with task modifiers and two modifiable outputs, medicine and copper per
 * percent of progress. Each output is computed by its own modifications object. That object
 * applies `Calculate` to a serialized base value that starts at 0 when no data is loaded. Each
 * object is registered under its own category id, together with a selector back to its property.
 */
using System.Linq.Expressions;
using System;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Excavation
{
    [Serializable]
    public class ExcavationModifiers : BuildingModifiers
    {
        [SerializeField] private ExcavationTaskModifiers task = new ();
        
        /// <summary>
        /// Neither base field has an initializer, so both default to 0 until serialized values
        /// arrive.
        /// </summary>
        [SerializeField] private float medicineProducedPerPercentProgress;
        [SerializeField] private float copperProducedPerPercentProgress;

        public ExcavationTaskModifiers Task => task;
        /// <summary>
        /// The category id for medicine differs from the one used for copper below, which keeps the
        /// two outputs' modifications separate.
        /// </summary>
        public ISinglePropertyFloatModifications MedicineProducedPerPercentProgressModifications { get; } = new SinglePropertyFloatModifications<ExcavationModifiers>
            (ModifierCategoryId.ExcavationMedicineProduction, nameof(MedicineProducedPerPercentProgress), 
                m => m.MedicineProducedPerPercentProgress);
        
        public ISinglePropertyFloatModifications CopperProducedPerPercentProgressModifications { get; } = new SinglePropertyFloatModifications<ExcavationModifiers>
            (ModifierCategoryId.ExcavationCopperProduction, nameof(CopperProducedPerPercentProgress), 
            m => m.CopperProducedPerPercentProgress);

        public ExcavationModifiers() : base(Models.Buildings.BuildingType.Excavation)
        {
            
        }

        /// <summary>
        /// Additive, and higher is better. It is recomputed from the base on every read.
        /// </summary>
        [Attributes.Additive(ModificationEffectTrend.PositiveIsGood)]
        public float MedicineProducedPerPercentProgress =>
            MedicineProducedPerPercentProgressModifications.Calculate(medicineProducedPerPercentProgress);
        
        [Attributes.Additive(ModificationEffectTrend.PositiveIsGood)]
        public float CopperProducedPerPercentProgress =>
            CopperProducedPerPercentProgressModifications.Calculate(copperProducedPerPercentProgress);
    }
}
