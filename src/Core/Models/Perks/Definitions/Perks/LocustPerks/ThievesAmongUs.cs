/*
 * Lowers cohesion by adding a negative cohesion offset under the perk id. Through
 * ITimeablePerkDefinition it also exposes a duration in ticks.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LocustPerks
{
    [Serializable]
    public class ThievesAmongUs : PerkDefinition, ITimeablePerkDefinition
    {
        public override PerkType Type => PerkType.ThievesAmongUs;

        /// <summary>
        /// Int magnitude negated in Apply, so the default gives -25.
        /// </summary>
        [SerializeField] private int cohesionDecrease = 25;
        /// <summary>
        /// 4800 ticks by default, read through TimeInTicks. Apply itself does not use it.
        /// </summary>
        [SerializeField] private int timeInTicks = 4800;
        public int TimeInTicks => timeInTicks;


        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The returned value stays constant while active because ticksActive is not read.
            modifiers.Cohesion.CohesionOffsetModifications.Add(perkId, 
                () => -cohesionDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the cohesion collection, the only one Apply writes to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Cohesion.CohesionOffsetModifications;
        }
    }
}
