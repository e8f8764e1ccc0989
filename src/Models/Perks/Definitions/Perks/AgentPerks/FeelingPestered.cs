/*
 * Defines a timed perk that adds a fixed discontent offset to agents matching the given
 * restrictions and exposes its duration through TimeInTicks. Apply registers one lambda under
 * perkId in the discontent modifications, and GetModifications yields that same collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    [Serializable]
    public class FeelingPestered : PerkDefinition, ITimeablePerkDefinition
    {
        [SerializeField]
        private int agentDiscontentOffset = 20;
        /// <summary>
        /// The default is 60 * 2 * 60 = 7200 ticks, more than twice the 60 * 56 = 3360 default used
        /// by the other timed perks in these definitions.
        /// </summary>
        [SerializeField]
        private int timeInTicks = 60 * 2 * 60;

        public override PerkType Type => PerkType.FeelingPestered;

        public int TimeInTicks => timeInTicks;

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
            // The lambda reads the int field on every call, so it gives +20 by default. It is not
            // copied at Apply time.
            modifiers.Agent.Discontent.Modifications.Add(
                perkId,
                () => agentDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
