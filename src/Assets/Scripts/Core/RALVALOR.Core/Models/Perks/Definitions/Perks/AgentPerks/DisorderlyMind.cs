/*
 * Defines a timed perk that adds one entry to the all-buildings production time list, filtered by
 * the agent, philosophy, building, quadrant and faction restrictions given to Apply. The duration
 * comes from TimeInTicks. The value is read from the serialized field each time the lambda runs.
 * GetModifications yields that single list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    /// <summary>
    /// Productivity loss of one agent, timeable.
    /// </summary>
    [Serializable]
    public class DisorderlyMind : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Not negated: despite the name, a positive 0.1 is added to production time, which makes
        /// work slower, as the field comment says.
        /// </summary>
        [SerializeField]
        private float productionReduction = 0.1f; // 10% slower production

        [SerializeField]
        private int timeInTicks = 3360;

        public override PerkType Type => PerkType.DisorderlyMind;

        public int TimeInTicks => timeInTicks;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(perkId, () => productionReduction, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
