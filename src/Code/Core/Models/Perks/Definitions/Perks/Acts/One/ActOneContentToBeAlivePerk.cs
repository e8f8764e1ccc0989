/*
 * Defines a perk that adds a fixed change to agent discontent. It registers the change under the
 * perk id with every restriction array passed through, and reports the discontent modifications as
 * the single collection it touches.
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
    public class ActOneContentToBeAlivePerk : PerkDefinition
    {
        /// <summary>
        /// Stored with its sign, unlike fields that Apply negates, so the default -20 is registered
        /// as -20.
        /// </summary>
        [SerializeField] private int agentDiscontentChange = -20;

        public override PerkType Type => PerkType.ActOne_ContentToBeAlive;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda reads the field each time it is invoked rather than copying its value
            // now, and ticksActive is not used.
            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => agentDiscontentChange,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
