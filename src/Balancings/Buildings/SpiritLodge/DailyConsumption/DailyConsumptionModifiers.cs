/*
 * Holds per-medicine chances to raise or lower each of five basic traits for the spirit lodge's
 * daily consumption. DailyConsumptionsModifiers owns one serialized instance for each of Green,
 * Red and Yellow, and GetForMedicine picks the matching one. Each instance stores ten base chances
 * and, in its constructor, builds ten modifications objects keyed by a category for that trait and
 * direction together with its medicine type. The public chance properties return each base value
 * after its modifications' Calculate, and the two lookups by trait go through those properties, so
 * they return values that have already passed through Calculate.
 */
using System;
using UnityEngine;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge.DailyConsumption
{
    /// <summary>
    /// Container for the three per-medicine modifier sets; each field starts with a new instance,
    /// so the getters don't return null on a freshly constructed object.
    /// </summary>
    [Serializable]
    public class DailyConsumptionsModifiers
    {
        [SerializeField] private GreenDailyConsumptionModifiers green = new();
        public GreenDailyConsumptionModifiers Green => green;

        [SerializeField] private RedDailyConsumptionModifiers red = new();
        public RedDailyConsumptionModifiers Red => red;

        [SerializeField] private YellowDailyConsumptionModifiers yellow = new();
        public YellowDailyConsumptionModifiers Yellow => yellow;

        /// <summary>
        /// Maps a medicine type to its modifier set, returned as the abstract base so callers can
        /// ask for trait chances without knowing the color. Any MedicineType other than Green, Red
        /// or Yellow throws ArgumentOutOfRangeException, so a new medicine type needs its own field
        /// and case here.
        /// </summary>
        public DailyMedicineConsumptionModifiers GetForMedicine(MedicineType medicineType)
        {
            return medicineType switch
            {
                MedicineType.Green => green,
                MedicineType.Red => red,
                MedicineType.Yellow => yellow,

                _ => throw new ArgumentOutOfRangeException(nameof(medicineType), medicineType, null)
            };
        }
    }

    /// <summary>
    /// Shared base for one medicine's trait-change chances; the subclasses differ only in the
    /// MedicineType they pass to the constructor, which keys every modifications object created
    /// there.
    /// </summary>
    [Serializable]
    public abstract class DailyMedicineConsumptionModifiers
    {
        /// <summary>
        /// Base chances as set in the inspector, all 0 by default; each field is read only by its
        /// matching public property, which first applies the modifications.
        /// </summary>
        [Header("Increase chance")]

        [SerializeField] private float agreeablenessIncreaseChance = 0;
        [SerializeField] private float opennessToExperienceIncreaseChance = 0;
        [SerializeField] private float conscientiousnessIncreaseChance = 0;
        [SerializeField] private float neuroticismIncreaseChance = 0;
        [SerializeField] private float extraversionIncreaseChance = 0;

        [Header("Decrease chance")]
        [SerializeField] private float agreeablenessDecreaseChance = 0;
        [SerializeField] private float opennessToExperienceDecreaseChance = 0;
        [SerializeField] private float conscientiousnessDecreaseChance = 0;
        [SerializeField] private float neuroticismDecreaseChance = 0;
        [SerializeField] private float extraversionDecreaseChance = 0;

        /// <summary>
        /// Returns the increase chance for one trait by delegating to the matching property, so
        /// Calculate runs on every call. For example, Agreeableness resolves to
        /// AgreeablenessIncreaseChance, which passes agreeablenessIncreaseChance through
        /// AgreeablenessIncreaseChanceModifications. A trait value outside the five cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public float GetIncreaseChanceForTrait(BasicTraitType basicTraitType)
        {
            return basicTraitType switch
            {
                BasicTraitType.Neuroticism => NeuroticismIncreaseChance,
                BasicTraitType.Conscientiousness => ConscientiousnessIncreaseChance,
                BasicTraitType.OpennessToExperience => OpennessToExperienceIncreaseChance,
                BasicTraitType.Agreeableness => AgreeablenessIncreaseChance,
                BasicTraitType.Extraversion => ExtraversionIncreaseChance,
                _ => throw new ArgumentOutOfRangeException(nameof(basicTraitType), basicTraitType, null)
            };
        }

        /// <summary>
        /// Counterpart of GetIncreaseChanceForTrait, built the same way from the five decrease
        /// properties; trait values outside the five cases throw as well.
        /// </summary>
        public float GetDecreaseChanceForTrait(BasicTraitType basicTraitType)
        {
            return basicTraitType switch
            {
                BasicTraitType.Neuroticism => NeuroticismDecreaseChance,
                BasicTraitType.Conscientiousness => ConscientiousnessDecreaseChance,
                BasicTraitType.OpennessToExperience => OpennessToExperienceDecreaseChance,
                BasicTraitType.Agreeableness => AgreeablenessDecreaseChance,
                BasicTraitType.Extraversion => ExtraversionDecreaseChance,
                _ => throw new ArgumentOutOfRangeException(nameof(basicTraitType), basicTraitType, null)
            };
        }

        /// <summary>
        /// Protected, so only the color subclasses construct it. It builds the ten modifications
        /// objects, each from a category for one trait and direction, the medicine type, the
        /// property name via nameof and an accessor lambda that reads that same property. The
        /// objects are get-only, so this constructor is the only place they are assigned, and the
        /// chance properties depend on them.
        /// </summary>
        protected DailyMedicineConsumptionModifiers(MedicineType medicineType)
        {

            //increase
            NeuroticismIncreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionNeuroticismIncreaseChance,
                medicineType, nameof(NeuroticismIncreaseChance), m => m.NeuroticismIncreaseChance);

            // Each call must keep the category, the nameof and the lambda for one trait and
            // direction together; both the nameof and the lambda name the property whose base
            // value this object modifies.
            ConscientiousnessIncreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionConscientiousnessIncreaseChance,
                medicineType, nameof(ConscientiousnessIncreaseChance), m => m.ConscientiousnessIncreaseChance);


            OpennessToExperienceIncreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionOpennessToExperienceIncreaseChance,
                medicineType, nameof(OpennessToExperienceIncreaseChance), m => m.OpennessToExperienceIncreaseChance);

            AgreeablenessIncreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionAgreeablenessIncreaseChance,
                medicineType, nameof(AgreeablenessIncreaseChance), m => m.AgreeablenessIncreaseChance);

            ExtraversionIncreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionExtraversionIncreaseChance,
                medicineType, nameof(ExtraversionIncreaseChance), m => m.ExtraversionIncreaseChance);

            //decrease
            NeuroticismDecreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionNeuroticismDecreaseChance,
                medicineType, nameof(NeuroticismDecreaseChance), m => m.NeuroticismDecreaseChance);

            // Decrease chances follow the same pattern with the Decrease categories and the same
            // medicine type passed for the increase set.
            ConscientiousnessDecreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionConscientiousnessDecreaseChance,
                medicineType, nameof(ConscientiousnessDecreaseChance), m => m.ConscientiousnessDecreaseChance);


            OpennessToExperienceDecreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionOpennessToExperienceDecreaseChance,
                medicineType, nameof(OpennessToExperienceDecreaseChance), m => m.OpennessToExperienceDecreaseChance);

            AgreeablenessDecreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionAgreeablenessDecreaseChance,
                medicineType, nameof(AgreeablenessDecreaseChance), m => m.AgreeablenessDecreaseChance);

            ExtraversionDecreaseChanceModifications = new SinglePropertyFloatModifications<DailyMedicineConsumptionModifiers>(
                Modifications.Modifiers.ModifierCategoryId.DailyConsumptionExtraversionDecreaseChance,
                medicineType, nameof(ExtraversionDecreaseChance), m => m.ExtraversionDecreaseChance);
        }

        //increase
        public Modifications.ISinglePropertyFloatModifications NeuroticismIncreaseChanceModifications { get; }
        /// <summary>
        /// Get-only, publicly exposed modifications objects, one for each trait's increase chance,
        /// assigned only in the constructor.
        /// </summary>
        public Modifications.ISinglePropertyFloatModifications ConscientiousnessIncreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications OpennessToExperienceIncreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications AgreeablenessIncreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications ExtraversionIncreaseChanceModifications { get; }

        /// <summary>
        /// Each increase property returns its serialized base chance passed through its
        /// modifications' Calculate; the Multiplicative attribute marks the value with the
        /// PositiveIsGood trend.
        /// </summary>
        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float NeuroticismIncreaseChance => NeuroticismIncreaseChanceModifications.Calculate(neuroticismIncreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float ConscientiousnessIncreaseChance => ConscientiousnessIncreaseChanceModifications.Calculate(conscientiousnessIncreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float OpennessToExperienceIncreaseChance => OpennessToExperienceIncreaseChanceModifications.Calculate(opennessToExperienceIncreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float AgreeablenessIncreaseChance => AgreeablenessIncreaseChanceModifications.Calculate(agreeablenessIncreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float ExtraversionIncreaseChance => ExtraversionIncreaseChanceModifications.Calculate(extraversionIncreaseChance);

        //Decrease
        public Modifications.ISinglePropertyFloatModifications NeuroticismDecreaseChanceModifications { get; }
        /// <summary>
        /// The decrease modifications mirror the increase ones, one for each trait.
        /// </summary>
        public Modifications.ISinglePropertyFloatModifications ConscientiousnessDecreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications OpennessToExperienceDecreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications AgreeablenessDecreaseChanceModifications { get; }
        public Modifications.ISinglePropertyFloatModifications ExtraversionDecreaseChanceModifications { get; }

        /// <summary>
        /// Decrease chances are marked PositiveIsGood as well, the same trend as the increase
        /// chances.
        /// </summary>
        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float NeuroticismDecreaseChance => NeuroticismDecreaseChanceModifications.Calculate(neuroticismDecreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float ConscientiousnessDecreaseChance => ConscientiousnessDecreaseChanceModifications.Calculate(conscientiousnessDecreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float OpennessToExperienceDecreaseChance => OpennessToExperienceDecreaseChanceModifications.Calculate(opennessToExperienceDecreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float AgreeablenessDecreaseChance => AgreeablenessDecreaseChanceModifications.Calculate(agreeablenessDecreaseChance);

        [Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
        public float ExtraversionDecreaseChance => ExtraversionDecreaseChanceModifications.Calculate(extraversionDecreaseChance);
    }

    /// <summary>
    /// Green medicine's set, which keys all ten modifications with MedicineType.Green.
    /// </summary>
    [Serializable]
    public class GreenDailyConsumptionModifiers : DailyMedicineConsumptionModifiers
    {
        public GreenDailyConsumptionModifiers() : base(MedicineType.Green)
        {
        }
    }

    /// <summary>
    /// Red medicine's set, which keys all ten modifications with MedicineType.Red.
    /// </summary>
    [Serializable]
    public class RedDailyConsumptionModifiers : DailyMedicineConsumptionModifiers
    {
        public RedDailyConsumptionModifiers() : base(MedicineType.Red)
        {
        }
    }

    /// <summary>
    /// Yellow medicine's set, which keys all ten modifications with MedicineType.Yellow.
    /// </summary>
    [Serializable]
    public class YellowDailyConsumptionModifiers : DailyMedicineConsumptionModifiers
    {
        public YellowDailyConsumptionModifiers() : base(MedicineType.Yellow)
        {
        }
    }
}
