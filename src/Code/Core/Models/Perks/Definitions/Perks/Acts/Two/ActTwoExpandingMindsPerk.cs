/*
 * Defines a perk that changes the spiritual upgrade increment progress multiplier by a constant
 * amount. It adds the amount under the perk id with every restriction array forwarded, and returns
 * that same collection from GetModifications.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Two
{
    [Serializable]
    public class ActTwoExpandingMindsPerk : PerkDefinition
    {
        /// <summary>
        /// Passed without negation, so the default registers +0.15. Unity serializes it, so each
        /// asset can override it.
        /// </summary>
        [SerializeField] private float spiritualUpgradesIncrementProgressMultiplierChange = 0.15f;

        public override PerkType Type => PerkType.ActTwo_ExpandingMinds;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda reads the field on each call, and ticksActive is unused, so the value
            // does not grow with active time.
            modifiers.SpiritualUpgrades.IncrementProgressMultiplierModifications.Add(perkId,
                () => spiritualUpgradesIncrementProgressMultiplierChange,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.SpiritualUpgrades.IncrementProgressMultiplierModifications;
        }
    }
}
