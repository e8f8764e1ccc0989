/*
 * Grants a perk tied to the Spiritual need that the need check never removes once applied, because
 * ShouldRemove always returns false. Apply registers a -1 shadow-death probability multiplier
 * entry, enables the cannot-go-into-shock flag and enables the Insane_Eyes body replacement.
 * GetModifications yields those three collections in the same order.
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
    public class LowSpiritualInsane : PerkDefinition, ILowNeedPerkDefinition
    {
        [Header("Application")]
        [SerializeField]
        private int perkApplicationThreshold = -2;

        /// <summary>
        /// Exposed as ApplicationProbability, with a default of 0.1.
        /// </summary>
        [SerializeField]
        private float applicationProbability = .1f;

        [Header("Behaviour")]
        [SerializeField]
        private int behaviourScoreOffset = 250;

        public override PerkType Type => PerkType.LowSpiritualInsane;

        public float ApplicationProbability => applicationProbability;

        public NeedType NeedType => NeedType.Spiritual;

        public bool ShouldApply(AgentNeeds needs)
        {
            // The comparison is inclusive: with the default of -2, a Spiritual value of exactly -2
            // qualifies. LowSpiritualWeird checks the same need against the same default
            // threshold.
            return needs.Spiritual.Value <= perkApplicationThreshold;
        }

        public bool ShouldRemove(AgentNeeds needs)
        {
            // Always returns false, so a recovered Spiritual value never triggers removal through
            // this check.
            return false;
        }

        /// <summary>
        /// Registers nothing time-dependent, and ticksActive is not used.
        /// </summary>
        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            // Uses the same collection, the same ProbabilityMultiplier selector and the same -1
            // value as BeingWeird.
            modifiers.Death.ShadowDeath.ProbabilityModifications
                     .Add(perkId,
                          m => m.ProbabilityMultiplier,
                          () => -1f,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
            
            // Both EnableAgent calls receive only agentIdRestrictions. The philosophy, building,
            // quadrant and faction arrays do not apply to these two effects.
            modifiers.Agent.Behaviour.CannotGoIntoShockModifications
                     .EnableAgent(perkId, agentIdRestrictions);
            
            modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Insane_Eyes)
                     .EnableAgent(perkId, agentIdRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.Agent.Behaviour.CannotGoIntoShockModifications;
            yield return modifiers.Agent.Variation.GetBodyReplacement(AgentBodyReplacement.Insane_Eyes);
        }
    }
}
