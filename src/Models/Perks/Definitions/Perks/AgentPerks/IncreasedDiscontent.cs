/*
 * Defines a timed perk that adds a fixed discontent offset to matching agents and exposes its
 * duration through TimeInTicks. It writes, under its own perkId, to the same discontent
 * modifications collection as FeelingPestered, and GetModifications yields that collection.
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
    public class IncreasedDiscontent : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// This field is a float, while FeelingPestered uses an int for the same collection. Both
        /// default to 20.
        /// </summary>
        [SerializeField]
        private float discontentIncrease = 20;
        /// <summary>
        /// The default is 60 * 56 = 3360 ticks.
        /// </summary>
        [SerializeField]
        private int timeInTicks = 60 * 56;

        public override PerkType Type => PerkType.IncreasedDiscontent;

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
            // The lambda returns the current field value each time it is evaluated.
            modifiers.Agent.Discontent.Modifications.Add(
                perkId,
                () => discontentIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
