using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.PlaguePerks
{
    /// <summary>
    /// Plague perk that marks agents as sick and changes several agent systems. Apply first
    /// switches on the Sick body replacement for the restricted agent ids. It then registers three
    /// value modifications under the perk id: the sleep need interval, the sickness spreading
    /// probability and the random sickness disappearing chance. GetModifications yields the body
    /// replacement followed by the three collections, in Apply's order.
    /// </summary>
    [Serializable]
    public class Sick : PerkDefinition
    {
        /// <summary>
        /// This value is negative by default (-0.2) and passed without negation, so it lowers the
        /// sleep need increase interval.
        /// </summary>
        [SerializeField] private float sleepNeedIncreaseIntervalChange = -0.2f;

        /// <summary>
        /// Positive offset (default 0.1) added to the probability that sickness spreads through
        /// interactions.
        /// </summary>
        [SerializeField] private float sicknessSpreadingThroughInteractionsOffset = 0.1f;

        /// <summary>
        /// Offset added to the chance of disappearing at random from sickness; the default is 0.01.
        /// </summary>
        [SerializeField] private float randomDisappearingChanceOffset = 0.01f;

        public override PerkType Type => PerkType.Sick;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The body replacement is enabled with the perk id and the agent id restrictions only.
            // The philosophy, building, quadrant and faction restrictions are not passed here,
            // unlike in the three additions below.
            modifiers.Agent.Variation
                .GetBodyReplacement(AgentBodyReplacement.Sick)
                .EnableAgent(perkId, agentIdRestrictions);

            modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications.Add(perkId,
                () => sleepNeedIncreaseIntervalChange, 
                agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            modifiers.Agent.Sickness.SicknessSpreadingProbabilityOffsetModifications.Add(perkId,
                () => sicknessSpreadingThroughInteractionsOffset,
                agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            modifiers.Agent.Disappearing.RandomSicknessDisappearingChanceModifications.Add(perkId,
                () => randomDisappearingChanceOffset,
                agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Sick);
            yield return modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications;
            yield return modifiers.Agent.Sickness.SicknessSpreadingProbabilityOffsetModifications;
            yield return modifiers.Agent.Disappearing.RandomSicknessDisappearingChanceModifications;
        }
    }
}
