/*
 * Grants a perk that adds a flat offset to agent discontent. Apply registers it with the
 * restriction arrays, and GetModifications yields that one collection.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LocustPerks
{
    [Serializable]
    public class FearsIgnored : PerkDefinition
    {
        /// <summary>
        /// A positive offset added as is, so the default raises discontent by 15. A negative value
        /// here would lower it.
        /// </summary>
        [SerializeField]
        private float discontentOffset = 15f;

        public override PerkType Type => PerkType.FearsIgnored;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            // This writes to the general Discontent.Modifications collection, not to a separate
            // offset collection. The lambda reads discontentOffset on each evaluation.
            modifiers.Agent.Discontent.Modifications
                     .Add(perkId,
                          () => discontentOffset,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        /// <summary>
        /// This is the only collection Apply adds to, so it is the only one yielded.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
