/*
 * Perk definition that registers three modifications under one id. It shortens the sleep and food
 * need increase intervals, with restrictions forwarded, and raises the copper furnace task's
 * production outcome with no restrictions. GetModifications yields the three collections in the
 * order Apply adds them.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    [Serializable]
    public class BlazingFurnace : PerkDefinition
    {
        /// <summary>
        /// Positive magnitude, negated in Apply. The default of 0.5 is registered as -0.5 on the
        /// sleep need increase interval.
        /// </summary>
        [SerializeField] private float sleepNeedIntervalDecrease = .5f;
        /// <summary>
        /// Handled the same way as the sleep value: the default of 0.5 is registered as -0.5 on the
        /// food interval.
        /// </summary>
        [SerializeField] private float foodNeedIntervalDecrease = .5f;
        /// <summary>
        /// Not negated, so the default of 0.5 is registered as +0.5 on the furnace production
        /// outcome.
        /// </summary>
        [SerializeField] private float furnaceOutComeIncrease = .5f;

        public override PerkType Type => PerkType.BlazingFurnace;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Forwards all restriction arrays, so the interval change applies only to agents that
            // pass the caller's filters.
            modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications.Add(perkId,
                () => -sleepNeedIntervalDecrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            modifiers.Agent.Needs.Food.NeedIncreaseIntervalModifications.Add(perkId,
                () => -foodNeedIntervalDecrease, agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            // Only the id and value are passed here, unlike the two need modifications above, so
            // the furnace change has no restriction filters.
            modifiers.Buildings.CopperFurnace.Task.ProductionOutcomeModifications.Add(perkId,
                () => furnaceOutComeIncrease);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Must keep listing the same three collections Apply writes into.
            yield return modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications;
            yield return modifiers.Agent.Needs.Food.NeedIncreaseIntervalModifications;
            yield return modifiers.Buildings.CopperFurnace.Task.ProductionOutcomeModifications;
        }
    }
}
