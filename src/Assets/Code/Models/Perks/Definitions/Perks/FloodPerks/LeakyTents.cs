/*
 * Defines a flood perk with a single effect: it registers a sleeping-time value for the tent
 * sleeping task under its perk id, scoped by all five restriction arrays, and GetModifications
 * yields that same collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.FloodPerks
{
    [Serializable]
    public class LeakyTents : PerkDefinition
    {
        /// <summary>
        /// The default is 0.2, and the lambda in Apply reads this field each time it is evaluated,
        /// so inspector edits on the asset change the registered value.
        /// </summary>
        [Header("Time to sleep")]
        [SerializeField]
        private float sleepSatisfactionTimeIncrease = 0.2f;

        public override PerkType Type => PerkType.LeakyTents;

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
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(
                perkId,
                () => this.sleepSatisfactionTimeIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        /// <summary>
        /// This must stay matched to Apply, because it names the one collection that Apply adds to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
