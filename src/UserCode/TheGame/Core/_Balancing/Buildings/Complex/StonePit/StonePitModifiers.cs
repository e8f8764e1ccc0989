/*
 * Stone pit modifiers: a per-worker daily ore rate and task modifiers bound to
 * BuildingType.StonePit. The rate's serialized base value runs through its own modification set.
 */
using UnityEngine;

using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Balancings.Attributes;

namespace RALVALOR.Core.Balancings.Buildings.StonePit
{
    [System.Serializable]
    public class StonePitModifiers : BuildingModifiers
    {
        public StonePitTaskModifiers Task => task;

        [SerializeField]
        private StonePitTaskModifiers task = new StonePitTaskModifiers();

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float DailyOreProductionRatePerWorker => DailyOreProductionRatePerWorkerModifications.Calculate(dailyOreProductionRatePerWorker);

        /// <summary>
        /// Unlike the task sets, this set is built without a building type. Its selector hands the
        /// set the already-calculated property, not the raw field.
        /// </summary>
        public ISinglePropertyFloatModifications DailyOreProductionRatePerWorkerModifications { get; } = new SinglePropertyFloatModifications<StonePitModifiers>(
            ModifierCategoryId.StonePitDailyOreProductionRatePerWorker,
            nameof(DailyOreProductionRatePerWorker), m => m.DailyOreProductionRatePerWorker
        );

        /// <summary>
        /// Defaults to 0 and is the additive base that Calculate receives.
        /// </summary>
        [Header("Ancient Prospects")]
        [SerializeField]
        private float dailyOreProductionRatePerWorker;

        public StonePitModifiers() : base(BuildingType.StonePit) { }
    }
}
