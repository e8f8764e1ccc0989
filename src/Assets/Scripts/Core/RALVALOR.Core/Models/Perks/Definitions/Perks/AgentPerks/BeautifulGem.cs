/*
 * Registers three permanent entries under one perk id when Apply runs: a lower agent discontent, a
 * lower fear offset and a lower shadow-death probability. Each entry is a lambda that reads a
 * serialized field of this instance on every evaluation, so the value is not fixed at the time
 * Apply runs. GetModifications reports the same three collections, so callers can reach every list
 * this perk writes to.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    /// <summary>
    /// Great for keeping agents happy and unafraid, and lowers the chance of a shadow attack. Permanent.
    /// </summary>
    [Serializable]
    public class BeautifulGem : PerkDefinition
    {
        [SerializeField]
        private int discontentModification = 50;

        [SerializeField]
        private int fearModification = 50;

        /// <summary>
        /// Apply passes this negated, so the default 0.75 becomes -0.75 on the probability
        /// multiplier.
        /// </summary>
        [SerializeField]
        private float tentacleChanceReduction = 0.75f; // e.g. 0.25f = 25% chance reduction

        public override PerkType Type => PerkType.BeautifulGem;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Agent.Discontent.Modifications.Add(perkId, () => -discontentModification, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Agent.Fear.FearOffsetModifications.Add(perkId, () => -fearModification, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            // The selector m => m.ProbabilityMultiplier picks the member that the
            // -tentacleChanceReduction value is applied to.
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(perkId, m => m.ProbabilityMultiplier, () => -tentacleChanceReduction, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            // Yields the collections in the same order Apply fills them. An Add in Apply without a
            // matching yield here would leave that list unreported.
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
        }
    }
}
