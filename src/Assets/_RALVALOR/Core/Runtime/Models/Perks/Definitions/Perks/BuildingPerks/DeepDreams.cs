/*
 * Perk definition that shortens the tent's sleeping task time by registering a negated value under
 * the perk id, with all restriction arrays forwarded. GetModifications yields that one collection.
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
    public class DeepDreams : PerkDefinition
    {
        /// <summary>
        /// Stored as a positive decrease. The default of 0.2 is registered as -0.2 on sleeping
        /// time.
        /// </summary>
        [SerializeField] private float agentSleepTimeDecrease = .2f;

        public override PerkType Type => PerkType.DeepDreams;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Negation happens in the lambda at read time. The restriction arrays are passed
            // through in Apply's parameter order.
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(perkId,
                () => -agentSleepTimeDecrease, agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields only the tent sleeping task collection that Apply adds to.
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
