/*
 * Grants a perk that raises agent fear and shortens production time in all buildings. Apply adds
 * both entries under the perk id and passes the restriction arrays through unchanged.
 * GetModifications yields the same two collections, in the same order.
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
    public class DrivenByFear : PerkDefinition
    {
        /// <summary>
        /// Added as a positive fear offset, so the default adds 35.
        /// </summary>
        [SerializeField]
        private float fearIncrease = 35f;
        
        /// <summary>
        /// Negated in Apply, so the default 0.1 becomes a -0.1 entry on production time.
        /// </summary>
        [SerializeField]
        private float productionTimeReduction = .1f;

        public override PerkType Type => PerkType.DrivenByFear;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            modifiers.Agent.Fear.FearOffsetModifications
                     .Add(perkId,
                          () => fearIncrease,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);

            // The entry goes on AllBuildings rather than on one building type. Narrowing comes
            // from assignedBuildingRestrictions and the other arrays passed alongside it.
            modifiers.Buildings.AllBuildings.ProductionTimeModifications
                     .Add(perkId,
                          () => -productionTimeReduction,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        /// <summary>
        /// Yields the collections Apply adds to. Keep the two lists matching when editing either
        /// method.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
