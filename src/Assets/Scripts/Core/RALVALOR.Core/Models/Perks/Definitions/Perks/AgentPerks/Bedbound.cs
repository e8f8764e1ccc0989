/*
 * Defines a timed perk that shortens the sleep need interval and lengthens building production
 * time for agents that match the given restrictions. Its duration comes from TimeInTicks through
 * ITimeablePerkDefinition. Apply ignores ticksActive, so both values stay constant while the perk
 * lasts. GetModifications yields the two collections Apply adds to.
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
    /// Decreasing sleep interval of one agent and productivity loss, timeable.
    /// </summary>
    [Serializable]
    public class Bedbound : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Apply negates this, so the default adds -3 to the sleep need increase interval list.
        /// </summary>
        [SerializeField]
        private float sleepIntervalDecrease = 3f; // tiredness interval decrease = 3 hours

        /// <summary>
        /// Added as it is: a positive 0.3 lengthens production time, which the field comment reads
        /// as 30% slower.
        /// </summary>
        [SerializeField]
        private float productionTimeIncrease = 0.3f;  // 30% slower production

        /// <summary>
        /// Exposed through TimeInTicks for the timeable interface. The default of 3360 ticks is the
        /// same as DisorderlyMind's.
        /// </summary>
        [SerializeField]
        private int timeInTicks = 3360;

        public override PerkType Type => PerkType.Bedbound;

        public int TimeInTicks => timeInTicks;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications.Add(perkId, () => -sleepIntervalDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(perkId, () => productionTimeIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
        }
    }
}
