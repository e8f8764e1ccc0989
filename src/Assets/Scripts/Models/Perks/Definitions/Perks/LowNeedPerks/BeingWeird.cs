/*
 * Grants a timed, hidden perk whose behaviour step advances with the number of ticks it has been
 * active. Apply registers four effects: a -1 entry on the shadow-death probability multiplier, a
 * staged BeingWeird step computed from ticksActive, a smaller explore radius, and the Insane_Eyes
 * body replacement for the restricted agents. TimeInTicks exposes the duration. GetModifications
 * yields the four collections in the order Apply fills them.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Balancings;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LowNeedPerks
{
    [Serializable]
    public class BeingWeird : PerkDefinition, ITimeablePerkDefinition, IHiddenPerk
    {
        /// <summary>
        /// Exposed through TimeInTicks, with a default of 120 ticks. The step lambda never reads
        /// it; the lambda uses only the two phase lengths below.
        /// </summary>
        [SerializeField]
        private int duration = 120;

        /// <summary>
        /// Length of step 1: ticks from the start up to and including this value (default 40)
        /// return 1.
        /// </summary>
        [SerializeField]
        private int ticksInCamp = 40;

        /// <summary>
        /// Length of step 2, counted after ticksInCamp. With the defaults, ticks 41 through 100
        /// return 2 and anything above 100 returns 3.
        /// </summary>
        [SerializeField]
        private int ticksOutsideCamp = 60;

        public override PerkType Type => PerkType.BeingWeird;

        public int TimeInTicks => duration;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            modifiers.Death.ShadowDeath.ProbabilityModifications
                     .Add(perkId,
                          m => m.ProbabilityMultiplier,
                          () => -1f,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
            
            modifiers.Agent.Behaviour.BeingWeirdStepModifications
                     .Add(perkId,
                          () =>
                          {
                              // ticksActive is invoked on every evaluation, so the returned step
                              // follows the perk's current age, not its age at Apply time.
                              int ticks = ticksActive();

                              // The upper boundaries are inclusive: with the defaults, tick 40 is
                              // still step 1 and tick 100 is still step 2.
                              if (ticks <= ticksInCamp)
                              {
                                  return 1;
                              }
                              else if (ticks > ticksInCamp && ticks <= ticksOutsideCamp + ticksInCamp)
                              {
                                  return 2;
                              }
                              else if (ticks > ticksInCamp + ticksOutsideCamp)
                              {
                                  return 3;
                              }
                              else
                              {
                                  return 0;
                              }
                          },
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
            
            // A fixed -5 radius rather than a serialized field, so it can only be tuned here in
            // code.
            modifiers.Agent.Exploration.ExploreRadiusModifications
                     .Add(perkId,
                          () => -5,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
            
            // Only agentIdRestrictions is passed, so the philosophy, building, quadrant and
            // faction restrictions do not narrow the body replacement.
            modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Insane_Eyes)
                     .EnableAgent(perkId, agentIdRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.Agent.Behaviour.BeingWeirdStepModifications;
            yield return modifiers.Agent.Exploration.ExploreRadiusModifications;
            yield return modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Insane_Eyes);
        }
    }
}
