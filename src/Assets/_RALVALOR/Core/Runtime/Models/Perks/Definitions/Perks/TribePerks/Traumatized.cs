/*
 * Timed tribe perk that shortens the spiritual need increase interval, forwarding all restriction
 * arrays, and exposes its duration through ITimeablePerkDefinition. GetModifications yields the
 * one collection it writes.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class Traumatized : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Stored as a positive decrease and negated in Apply. The default of 1 registers -1 on the
        /// spiritual need interval.
        /// </summary>
        [SerializeField] private float spiritualNeedIntervalDecrease = 1f;
        /// <summary>
        /// Duration exposed via TimeInTicks. The default is 4800 ticks.
        /// </summary>
        [SerializeField] private int timeInTicks = 4800;
        
        public override PerkType Type => PerkType.Traumatized;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // The lambda negates the field each time it is read. Restriction arrays are passed in
            // Apply's parameter order.
            modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications.Add(perkId,
                () => -spiritualNeedIntervalDecrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields the spiritual need interval collection that Apply adds to.
            yield return modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications;
        }
        
        /// <summary>
        /// Returns the serialized tick count unchanged.
        /// </summary>
        public int TimeInTicks => timeInTicks;
    }
}
