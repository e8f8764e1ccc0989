/*
 * Applies two tent entries under one perk id: extra fear per hour of sleep and a shorter sleeping
 * task. Both use the full set of restrictions passed to Apply. GetModifications yields the same
 * two collections.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    /// <summary>
    /// Gain fear while asleep in tents but sleep faster.
    /// </summary>
    [Serializable]
    public class ShadowsEmbrace : PerkDefinition
    {
        /// <summary>
        /// Apply negates this, so the default adds -0.25 to sleeping time. TentMessyTents adds
        /// +0.15 to that same list.
        /// </summary>
        [SerializeField]
        private float agentSleepTimeDecrease = 0.25f; // 25% faster sleeping

        /// <summary>
        /// Passed as a positive value, so the default adds 2 to the per-hour fear gain list.
        /// </summary>
        [SerializeField]
        private float fearGainPerHourOfSleep = 2f; // additional fear per sleeping hour

        public override PerkType Type => PerkType.ShadowsEmbrace; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.Tent.FearGainPerHourOfSleepModifications.Add(perkId, () => fearGainPerHourOfSleep, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            // Both sleep perks write to this list. With ShadowsEmbrace and TentMessyTents on the
            // same agents, the list holds -0.25 and +0.15, and the collection decides how they
            // combine.
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(perkId, () => -agentSleepTimeDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tent.FearGainPerHourOfSleepModifications;
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
