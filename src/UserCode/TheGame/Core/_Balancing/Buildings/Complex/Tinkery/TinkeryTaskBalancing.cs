/*
 * Tinkery research task settings and modifiers. By default research runs 60 ticks at 0.2 points
 * per tick, which multiply to 12 points. An additive influence-per-research-point value runs
 * through a modification set keyed to BuildingType.Tinkery.
 */
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Tinkery
{
    [System.Serializable]
    public class TinkeryTaskBalancing
    {
        public int ResearchTicks => researchTicks;

        public float ResearchPointsPerTick => researchPointsPerTick;

        /// <summary>
        /// Ticks are whole numbers, while points per tick is a float so that fractional gains like
        /// 0.2 can be stored.
        /// </summary>
        [SerializeField]
        private int researchTicks = 60;

        [SerializeField]
        private float researchPointsPerTick = 0.2f;
    }

    [System.Serializable]
    public class TinkeryTaskModifiers : TaskModifiers
    {
        public ISinglePropertyFloatModifications InfluencePerResearchPointModifications { get; } = new SinglePropertyFloatModifications<TinkeryTaskModifiers>(
            ModifierCategoryId.InfluencePerResearchPoint, BuildingType.Tinkery,
            nameof(InfluencePerResearchPoint), m => m.InfluencePerResearchPoint
        );

        /// <summary>
        /// Defaults to 0, the additive base handed to Calculate.
        /// </summary>
        [SerializeField]
        private float influencePerResearchPoint;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float InfluencePerResearchPoint => InfluencePerResearchPointModifications.Calculate(influencePerResearchPoint);

        public TinkeryTaskModifiers() : base(BuildingType.Tinkery) { }
    }
}
