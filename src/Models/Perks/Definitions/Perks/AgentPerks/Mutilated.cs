/*
 * Defines a perk that adds a fixed value to the production time modifications shared by all
 * buildings, limited by the restriction arrays. It does not implement ITimeablePerkDefinition.
 * Apply registers one lambda under perkId, and GetModifications yields the same collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    [Serializable]
    public class Mutilated : PerkDefinition
    {
        /// <summary>
        /// The default is 0.5, and the lambda returns it on each evaluation. Although the target
        /// covers every building, the assigned-building restriction array is passed along as in the
        /// other perks.
        /// </summary>
        [SerializeField]
        private float productionTimeIncrease = .5F;

        public override PerkType Type => PerkType.Mutilated;

        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(
                perkId,
                () => productionTimeIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
