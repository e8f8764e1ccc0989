/*
 * Defines a perk that shortens the social need increase interval by a constant amount, and reports
 * the social need interval modifications as its only collection.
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
    public class ActThreeNeedToTalk : PerkDefinition
    {
        /// <summary>
        /// Positive here and negated in Apply, so the default 0.15 is registered as -0.15.
        /// </summary>
        [SerializeField] private float socialNeedIncreaseIntervalMultiplierDecrease = 0.15f;

        public override PerkType Type => PerkType.ActThreeNeedToTalk;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Only the perk id and value are passed, so none of the caller's restriction arrays
            // reach this entry, and ticksActive is unused.
            modifiers.Agent.Needs.Social.NeedIncreaseIntervalModifications.Add(perkId,
                () => -socialNeedIncreaseIntervalMultiplierDecrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Social.NeedIncreaseIntervalModifications;
        }
    }
}
