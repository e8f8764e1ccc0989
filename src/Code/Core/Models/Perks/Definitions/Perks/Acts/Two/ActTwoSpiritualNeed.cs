/*
 * Defines a perk that shifts the spiritual need increase interval by a constant amount. It is
 * keyed by perk id with all restriction arrays passed through, and GetModifications yields that
 * need interval collection.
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
    public class ActTwoSpiritualNeed : PerkDefinition
    {
        /// <summary>
        /// Stored already negative and passed as is, so the default registers -0.1, unlike the
        /// social need perk, which negates a positive field.
        /// </summary>
        [SerializeField] private float spiritualNeedIncreaseIntervalChange = -0.1f;

        public override PerkType Type => PerkType.ActTwo_SpiritualNeed;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // ticksActive is ignored, so the registered value is constant.
            modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications.Add(perkId,
                () => spiritualNeedIncreaseIntervalChange,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications;
        }
    }
}
