/*
 * Applies the Protection philosophy to one quadrant: it raises building production outcome and
 * lowers agent fear and research point output. Each effect is a callback that multiplies a base
 * amount by relative sentiment and the effect multiplier. The modifiers collection evaluates it,
 * so the strength follows both values as they change.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies.Definitions.Types
{
    [Serializable]
    public class ProtectionDefinition : PhilosophyDefinition
    {
        /// <summary>
        /// Base amounts are serialized fields, so stored data can replace these defaults.
        /// </summary>
        [SerializeField]
        private float productionOutcomeIncrease = 0.2f;
        [SerializeField]
        private float agentFearDecrease = 20;
        [SerializeField]
        private float researchPointProductionDecrease = 0.33f;

        public override PhilosophyType Type => PhilosophyType.Protection;

        /// <summary>
        /// Example: relative sentiment 0.5 and multiplier 1 give production +0.1, fear -10 and
        /// research -0.165.
        /// </summary>
        public override void Apply(Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId)
        {
            modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.AddQuadrant(Type,
                () => productionOutcomeIncrease * relativeSentiment() * effectMultiplier(), quadrantId);

            modifiers.Agent.Fear.FearOffsetModifications.AddQuadrant(Type,
                () => -agentFearDecrease * relativeSentiment() * effectMultiplier(), quadrantId);

            modifiers.Buildings.AllBuildings.ResearchPointsOutcomeModifications.AddQuadrant(Type,
                () => -researchPointProductionDecrease * relativeSentiment() * effectMultiplier(), quadrantId);
        }

        /// <summary>
        /// Returns the three modification collections that Apply writes to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Buildings.AllBuildings.ResearchPointsOutcomeModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
        }
    }
}
