/*
 * Defines a perk that adds a constant amount to tribe growth through the tribe growth
 * modifications. The entry is keyed by perk id with all restriction arrays forwarded, and
 * GetModifications yields that collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Three
{
    [Serializable]
    public class ActThreeProsperousTimes : PerkDefinition
    {
        /// <summary>
        /// Added without negation, so the default contributes +0.1. Unity serializes this private
        /// field, so assets can set another value.
        /// </summary>
        [SerializeField] private float tribeGrowthIncrease = 0.1f;

        public override PerkType Type => PerkType.ActThreeProsperousTimes;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda reads the field when invoked, and ticksActive is ignored, so the amount
            // stays constant over the perk's lifetime.
            modifiers.TribeGrowth.GrowthModifications.Add(perkId,
                () => tribeGrowthIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.TribeGrowth.GrowthModifications;
        }
    }
}
