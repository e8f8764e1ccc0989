/*
 * Adds a negative agent discontent entry under the perk id and reports the discontent collection
 * it changes.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Journey
{
    [Serializable]
    public class RegalCloakPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_RegalCloak;

        /// <summary>
        /// Positive magnitude, so the lambda in Apply returns -5 with the default.
        /// </summary>
        [SerializeField] private float discontentOffsetDecrease = 5f;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Writes to the same discontent collection SwarmedByFilth uses, but with the opposite
            // sign.
            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => -discontentOffsetDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, 
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the one collection Apply writes into.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
