/*
 * Defines a Spiritual-need perk whose thresholds are checked like those of the other low-need
 * perks. Its Apply adds no modifications and its GetModifications yields none.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Balancings;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LowNeedPerks
{
    [Serializable]
    public class LowSpiritualWeird : PerkDefinition, ILowNeedPerkDefinition
    {
        /// <summary>
        /// The default of -2 equals LowSpiritualInsane's default, so with both at their defaults,
        /// the same Spiritual values satisfy both ShouldApply checks.
        /// </summary>
        [SerializeField]
        private int perkApplicationThreshold = -2;

        /// <summary>
        /// Exposed as ApplicationProbability, with a default of 0.1.
        /// </summary>
        [SerializeField]
        private float applicationProbability = .1f;

        public override PerkType Type => PerkType.LowSpiritualWeird;

        public float ApplicationProbability => applicationProbability;

        public NeedType NeedType => NeedType.Spiritual;

        public bool ShouldApply(AgentNeeds needs)
        {
            return needs.Spiritual.Value <= perkApplicationThreshold;
        }

        public bool ShouldRemove(AgentNeeds needs)
        {
            // Always returns false, so a recovered Spiritual value never removes this perk through
            // this check.
            return false;
        }

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // yield break produces an empty sequence rather than null, so callers that iterate it
            // simply get no items.
            yield break;
        }
    }
}
