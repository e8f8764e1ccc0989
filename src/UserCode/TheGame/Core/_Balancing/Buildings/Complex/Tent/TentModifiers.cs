/*
 * Tent modifiers: an additive fear gain per hour of sleep at building level, and a nested sleeping
 * task with a multiplicative sleeping time. Each public value is its serialized base passed
 * through a modification set for its ModifierCategoryId. The sleeping time set is built on first
 * read, while the fear set is built at construction.
 */
using UnityEngine;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Attributes;

namespace RALVALOR.Core.Balancings.Buildings.Tent
{
    [System.Serializable]
    public class TentSleepingTaskModifiers
    {
        /// <summary>
        /// Has no initializer and no SerializeField, so it is null until the getter's ?? assignment
        /// builds the set on first access and caches it for later reads.
        /// </summary>
        private ISinglePropertyFloatModifications _sleepingTimeModifications;
        public ISinglePropertyFloatModifications SleepingTimeModifications
        {
            get
            {
                return _sleepingTimeModifications ?? (_sleepingTimeModifications = new SinglePropertyFloatModifications<TentSleepingTaskModifiers>(
                        ModifierCategoryId.TaskSleepingTime, BuildingType.Tent,
                        nameof(SleepingTimeMultiplier), m => m.SleepingTimeMultiplier
                    ));
            }
        }

        /// <summary>
        /// The default 1 is the multiplicative identity, and NegativeIsGood on the property marks
        /// lower results as better.
        /// </summary>
        [SerializeField]
        private float sleepingTimeMultiplier = 1;

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float SleepingTimeMultiplier => SleepingTimeModifications.Calculate(sleepingTimeMultiplier);
    }

    [System.Serializable]
    public class TentModifiers : BuildingModifiers
    {
        public ISinglePropertyFloatModifications FearGainPerHourOfSleepModifications { get; } = new SinglePropertyFloatModifications<TentModifiers>(
            ModifierCategoryId.TentFearGainPerHour,
            nameof(FearGainPerHourOfSleep), m => m.FearGainPerHourOfSleep
        );

        [SerializeField]
        private float fearGainPerHourOfSleep;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public float FearGainPerHourOfSleep => FearGainPerHourOfSleepModifications.Calculate(fearGainPerHourOfSleep);

        public TentSleepingTaskModifiers SleepingTask => sleepingTask;

        [SerializeField]
        private TentSleepingTaskModifiers sleepingTask = new TentSleepingTaskModifiers();

        public TentModifiers() : base(BuildingType.Tent) { }
    }
}
