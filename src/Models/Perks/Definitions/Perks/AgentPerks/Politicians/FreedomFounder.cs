/*
 * Defines a perk that raises three values for matching agents: the interaction selection
 * probability offset, the positive result weight offset and the Freedom faction opinion change
 * offset. Apply registers three lambdas in three collections, all under one perkId with identical
 * restriction arrays. GetModifications yields the same three collections in the same order. Only
 * the third target and its field distinguish this perk from the other founders.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks.Politicians
{
    [Serializable]
    public class FreedomFounder : PerkDefinition
    {
        /// <summary>
        /// The default is 0.2, a float. The int weight offset below defaults to 100 and lands in a
        /// different collection, so the two values are never summed here.
        /// </summary>
        [SerializeField]
        private float selectionProbabilityOffsetIncrease = .2F;
        [SerializeField]
        private int resultPositiveWeightOffsetIncrease = 100;
        /// <summary>
        /// This value goes only to the Freedom faction's opinion change offset and is 1 by default.
        /// </summary>
        [SerializeField]
        private int effectFreedomGroupOpinionChangeOffsetIncrease = 1;

        public override PerkType Type => PerkType.FreedomFounder;

        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The three lambdas each capture the instance and read their field when evaluated, so
            // editing one serialized value changes only its own entry.
            modifiers.Agent.Interactions.Selection.ProbabilityOffsetModifications.Add(
                perkId,
                () => selectionProbabilityOffsetIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Agent.Interactions.Result.PositiveWeightOffsetModifications.Add(
                perkId,
                () => resultPositiveWeightOffsetIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
            
            modifiers.Agent.Interactions.Effect.FreedomFactionOpinionChangeOffsetModifications.Add(
                perkId,
                () => effectFreedomGroupOpinionChangeOffsetIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Interactions.Selection.ProbabilityOffsetModifications;
            yield return modifiers.Agent.Interactions.Result.PositiveWeightOffsetModifications;
            yield return modifiers.Agent.Interactions.Effect.FreedomFactionOpinionChangeOffsetModifications;
        }
    }
}
