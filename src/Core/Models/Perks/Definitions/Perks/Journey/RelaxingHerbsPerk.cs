/*
 * Adds a negative entry to the tent sleeping task's sleeping-time modifications under the perk id,
 * and reports that collection.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Journey
{
    [Serializable]
    public class RelaxingHerbsPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_RelaxingHerbs;

        /// <summary>
        /// Positive magnitude with a default of 0.15, which becomes -0.15 when applied. A negative
        /// setting would flip the sign of the entry.
        /// </summary>
        [SerializeField] private float sleepSatisfactionTimeReduction = 0.15f;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // All five restriction arrays pass through unchanged, so the entry is scoped exactly
            // as the caller requested.
            modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications.Add(perkId, 
                () => -sleepSatisfactionTimeReduction,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the one collection Apply writes to; change both together if the target moves.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Tent.SleepingTask.SleepingTimeModifications;
        }
    }
}
