/*
 * Shared base for per-building task modifiers. Each public value takes a serialized base, where
 * multipliers default to 1 and the explore radius offset to 0. It returns the result of Calculate
 * on a modification set that the protected constructor builds for one ModifierCategoryId and the
 * given building type. The constructor also assigns a BuildingTorchModifiers for that type to
 * torch, so every subclass must pass its BuildingType to base.
 */
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.Light;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings
{
    [System.Serializable]
    public abstract class TaskModifiers
    {
        /// <summary>
        /// These are get-only auto-properties, assigned only in the constructor and not serialized,
        /// so each set is rebuilt whenever an instance is constructed.
        /// </summary>
        public ISinglePropertyFloatModifications ProductionOutcomeModifications { get; }

        public ISinglePropertyFloatModifications ProductionTimeModifications { get; }

        public ISinglePropertyFloatModifications MovementTimeModifications { get; }

        public ISinglePropertyFloatModifications BagCapacityModifications { get; }

        /// <summary>
        /// The one integer set: its Calculate takes and returns an int, matching the whole-number
        /// explore radius offset.
        /// </summary>
        public ISinglePropertyIntModifications ExploreRadiusModifications { get; }

        public ISinglePropertyFloatModifications ResearchPointsOutcomeModifications { get; }

        /// <summary>
        /// An offset rather than a multiplier, so it defaults to 0 and is marked Additive.
        /// </summary>
        [SerializeField]
        private int exploreRadiusOffset;

        /// <summary>
        /// Assigned in the constructor with the building-specific subclass, while the field type
        /// stays the base TorchModifiers.
        /// </summary>
        [SerializeField]
        private TorchModifiers torch;

        /// <summary>
        /// Each getter calls Calculate on every read instead of storing a result.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ProductionOutcomeMultiplier => ProductionOutcomeModifications.Calculate(productionOutcomeMultiplier);

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ProductionTimeMultiplier => ProductionTimeModifications.Calculate(productionTimeMultiplier);

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float MovementTimeMultiplier => MovementTimeModifications.Calculate(movementTimeMultiplier);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float BagCapacityMultiplier => BagCapacityModifications.Calculate(bagCapacityMultiplier);

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ExploreRadiusOffset => ExploreRadiusModifications.Calculate(exploreRadiusOffset);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ResearchPointsOutcomeMultiplier => ResearchPointsOutcomeModifications.Calculate(researchPointsOutcomeMultiplier);

        public TorchModifiers Torch => torch;

        protected TaskModifiers(BuildingType buildingType)
        {
            ProductionOutcomeModifications = new SinglePropertyFloatModifications<TaskModifiers>(
                ModifierCategoryId.TaskProductionOutcome, buildingType,
                nameof(ProductionOutcomeMultiplier), m => m.ProductionOutcomeMultiplier
            );

            ProductionTimeModifications = new SinglePropertyFloatModifications<TaskModifiers>(
                ModifierCategoryId.TaskProductionTime, buildingType,
                nameof(ProductionTimeMultiplier), m => m.ProductionTimeMultiplier
            );

            MovementTimeModifications = new SinglePropertyFloatModifications<TaskModifiers>(
                ModifierCategoryId.TaskMovementTime, buildingType,
                nameof(MovementTimeMultiplier), m => m.MovementTimeMultiplier
            );

            BagCapacityModifications = new SinglePropertyFloatModifications<TaskModifiers>(
                ModifierCategoryId.TaskBagCapacity, buildingType,
                nameof(BagCapacityMultiplier), m => m.BagCapacityMultiplier
            );

            ExploreRadiusModifications = new SinglePropertyIntModifications<TaskModifiers>(
                ModifierCategoryId.TaskExploreRadius, buildingType,
                nameof(ExploreRadiusOffset), m => m.ExploreRadiusOffset
            );

            // Unlike the other five, this set is created without the building type, using the
            // overload also seen in building-level modifiers.
            ResearchPointsOutcomeModifications = new SinglePropertyFloatModifications<TaskModifiers>(
                ModifierCategoryId.TaskResearchPointsOutcome,
                nameof(ResearchPointsOutcomeMultiplier), m => m.ResearchPointsOutcomeMultiplier
            );

            // Runs after the field initializers, so this instance replaces any torch value held at
            // that point.
            torch = new BuildingTorchModifiers(buildingType);
        }

        /// <summary>
        /// Field initializers like these run before the constructor body, so the defaults are in
        /// place before any set is built.
        /// </summary>
        [SerializeField]
        private float productionOutcomeMultiplier = 1;

        [SerializeField]
        private float productionTimeMultiplier = 1;

        [SerializeField]
        private float movementTimeMultiplier = 1;

        [SerializeField]
        private float bagCapacityMultiplier = 1;

        [SerializeField]
        private float researchPointsOutcomeMultiplier = 1;
    }
}
