/*
 * Collects the spirit lodge's ritual modifiers: three float multipliers that default to 1 and four
 * flags that default to false. Each public value is its serialized base passed through a matching
 * modifications object's Calculate. The floats are keyed by a ModifierCategoryId with
 * BuildingType.SpiritLodge, the medicine-usage flag by a category alone, and the three hunger
 * flags by agent attributes. ShouldRitualReduceHunger combines the per-color hunger flags with a
 * ritual's medicine.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [System.Serializable]
    public class RitualModifiers
    {
        [SerializeField] private float spiritualUpgradesProgressMultiplier = 1;

        /// <summary>
        /// Unlike the others, these modifications are created on first access through the ??=
        /// below, so the field stays null until SpiritUpgradesProgressModifications or the
        /// multiplier is first read.
        /// </summary>
        private ISinglePropertyFloatModifications _spiritualUpgradesProgressModifications;

        public ISinglePropertyFloatModifications SpiritualUpgradesProgressModifications =>
            _spiritualUpgradesProgressModifications ??=
                new SinglePropertyFloatModifications<RitualModifiers>(
                    ModifierCategoryId.RitualSpiritualUpgradesProgress, BuildingType.SpiritLodge,
                    nameof(SpiritualUpgradesProgressMultiplier), m => m.SpiritualUpgradesProgressMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float SpiritualUpgradesProgressMultiplier =>
            SpiritualUpgradesProgressModifications.Calculate(spiritualUpgradesProgressMultiplier);

        [SerializeField] private float spiritualNeedSatisfactionMultiplier = 1;

        /// <summary>
        /// A public field set by its initializer at construction; the property below reads it on
        /// every call, so assigning a different object changes what is applied to the base
        /// multiplier.
        /// </summary>
        public ISinglePropertyFloatModifications SpiritualNeedSatisfactionModifications =
            new SinglePropertyFloatModifications<RitualModifiers>(ModifierCategoryId.RitualSpiritualNeedSatisfaction,
                BuildingType.SpiritLodge, nameof(SpiritualNeedSatisfactionMultiplier),
                m => m.SpiritualNeedSatisfactionMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float SpiritualNeedSatisfactionMultiplier =>
            SpiritualNeedSatisfactionModifications.Calculate(spiritualNeedSatisfactionMultiplier);

        [SerializeField] private bool useAllMedicines;

        /// <summary>
        /// The all-medicines flag has its own category and, unlike the float modifications, is not
        /// tied to the spirit lodge building type; it is marked Neutral rather than PositiveIsGood.
        /// </summary>
        public IBoolModifications UseAllMedicinesModifications = new BoolModifications<RitualModifiers>(
            ModifierCategoryId.RitualUsesAllMedicines, nameof(UseAllMedicines), m => m.UseAllMedicines);

        [Enabling(ModificationEffectTrend.Neutral)]
        public bool UseAllMedicines => UseAllMedicinesModifications.Calculate(useAllMedicines);

        [SerializeField] private float medicineConsumptionMultiplier = 1;

        /// <summary>
        /// The consumption multiplier uses the RitualConsumptionEffectiveness category with the
        /// spirit lodge building type.
        /// </summary>
        public ISinglePropertyFloatModifications MedicineConsumptionModifications =
            new SinglePropertyFloatModifications<RitualModifiers>(
                ModifierCategoryId.RitualConsumptionEffectiveness, BuildingType.SpiritLodge,
                nameof(MedicineConsumptionMultiplier), m => m.MedicineConsumptionMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float MedicineConsumptionMultiplier =>
            MedicineConsumptionModifications.Calculate(medicineConsumptionMultiplier);

        /// <summary>
        /// The three hunger flags are keyed by agent attribute types rather than modifier
        /// categories, one for each medicine color, and each is read through its modifications'
        /// Calculate.
        /// </summary>
        [SerializeField] private bool attendingGreenMedicineRitualReducesHunger;

        public IBoolModifications AttendingGreenMedicineRitualReducesHungerModifications =
            new BoolModifications<RitualModifiers>(AgentAttributeType.AttendingGreenMedicineRitualReducesHunger,
                nameof(AttendingGreenMedicineRitualReducesHunger), m => m.AttendingGreenMedicineRitualReducesHunger);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool AttendingGreenMedicineRitualReducesHunger =>
            AttendingGreenMedicineRitualReducesHungerModifications.Calculate(attendingGreenMedicineRitualReducesHunger);

        [SerializeField] private bool attendingRedMedicineRitualReducesHunger;

        public IBoolModifications AttendingRedMedicineRitualReducesHungerModifications =
            new BoolModifications<RitualModifiers>(AgentAttributeType.AttendingRedMedicineRitualReducesHunger,
                nameof(AttendingRedMedicineRitualReducesHunger), m => m.AttendingRedMedicineRitualReducesHunger);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool AttendingRedMedicineRitualReducesHunger =>
            AttendingRedMedicineRitualReducesHungerModifications.Calculate(attendingRedMedicineRitualReducesHunger);

        [SerializeField] private bool attendingYellowMedicineRitualReducesHunger;

        public IBoolModifications AttendingYellowMedicineRitualReducesHungerModifications =
            new BoolModifications<RitualModifiers>(AgentAttributeType.AttendingYellowMedicineRitualReducesHunger,
                nameof(AttendingYellowMedicineRitualReducesHunger), m => m.AttendingYellowMedicineRitualReducesHunger);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool AttendingYellowMedicineRitualReducesHunger =>
            AttendingYellowMedicineRitualReducesHungerModifications.Calculate(
                attendingYellowMedicineRitualReducesHunger);

        /// <summary>
        /// Decides whether attending the given ritual reduces hunger. If the ritual uses all
        /// medicine types, any enabled color flag is enough: with only the red flag on, an
        /// all-medicine ritual returns true. Otherwise the flag for the ritual's own medicine must
        /// be on, so a Yellow ritual with only the green flag on returns false. With every flag off
        /// the result is false for any ritual.
        /// </summary>
        public bool ShouldRitualReduceHunger(IRitual ritual)
        {
            var ritualMedicine = ritual.MedicineType;
            if (ritual.UsesAllMedicineTypes && AnyColoredRitualReducesHunger)
            {
                return true;
            }

            // All-medicine rituals also reach this check when no color flag is on, and then every
            // condition here is false as well.
            if ((AttendingGreenMedicineRitualReducesHunger && ritualMedicine == MedicineType.Green) ||
                (AttendingRedMedicineRitualReducesHunger && ritualMedicine == MedicineType.Red) ||
                (AttendingYellowMedicineRitualReducesHunger && ritualMedicine == MedicineType.Yellow))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when at least one of the three modified hunger flags is on; the check stops at the
        /// first true flag and recomputes the flags through Calculate on every access.
        /// </summary>
        private bool AnyColoredRitualReducesHunger =>
            AttendingGreenMedicineRitualReducesHunger
            || AttendingRedMedicineRitualReducesHunger
            || AttendingYellowMedicineRitualReducesHunger;
    }
}
