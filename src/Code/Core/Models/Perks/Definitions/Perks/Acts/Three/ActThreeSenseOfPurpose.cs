/*
 * Defines a perk that raises the effect strength multiplier of all philosophies by a constant
 * amount, and yields that single modification collection from GetModifications.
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
    public class ActThreeSenseOfPurpose : PerkDefinition
    {
        /// <summary>
        /// Passed without negation, so the default registers +0.3.
        /// </summary>
        [SerializeField] private float philosophyEffectIncrease = 0.3f;

        public override PerkType Type => PerkType.ActThreeSenseOfPurpose;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Only the perk id and value are passed. The caller's agent, philosophy, building,
            // quadrant and faction restriction arrays and ticksActive are not forwarded to this
            // entry.
            modifiers.Philosophies.All.EffectStrengthMultiplierModifications.Add(perkId,
                () => philosophyEffectIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Philosophies.All.EffectStrengthMultiplierModifications;
        }
    }
}
