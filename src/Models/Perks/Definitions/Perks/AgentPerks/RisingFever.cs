/*
 * Defines a timed perk that adds a fixed amount to the sleep need's increase-interval
 * modifications for matching agents. Apply registers one lambda under perkId, GetModifications
 * yields the same collection, and TimeInTicks gives the duration.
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
    public class RisingFever : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// This is a positive int of 5, whereas ActTwoCostOfEfficiencyPerk passes -0.2 to the
        /// social need's equivalent collection. The sign sets the direction of the change.
        /// </summary>
        [SerializeField]
        private int sleepIntervalChange = 5;
        /// <summary>
        /// The default is 3360 ticks (60 * 56).
        /// </summary>
        [SerializeField]
        private int timeInTicks = 60 * 56;

        public override PerkType Type => PerkType.RisingFever;

        public int TimeInTicks => timeInTicks;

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
            modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications.Add(
                perkId,
                () => sleepIntervalChange,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications;
        }
    }
}
