/*
 * Defines a perk that raises the agent fear offset by a fixed amount through the fear offset
 * modifications. The entry is keyed by perk id and restricted by the caller's agent, philosophy,
 * building, quadrant and faction filters. GetModifications yields that one collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.One
{
    [Serializable]
    public class ActOneShockingPastPerk : PerkDefinition
    {
        /// <summary>
        /// Positive and passed without negation, so the default contributes +10 to the fear offset.
        /// Unity serializes it, so assets can override it.
        /// </summary>
        [SerializeField] private int agentFearChange = 10;

        public override PerkType Type => PerkType.ActOne_ShockingPast;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Agent.Fear.FearOffsetModifications.Add(perkId,
                () => agentFearChange,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
