/*
 * Raises cohesion by a positive offset under the perk id, for a duration exposed through
 * ITimeablePerkDefinition. It uses the same collection as ThievesAmongUs, with the opposite sign.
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
    public class StrongLeadership : PerkDefinition, ITimeablePerkDefinition
    {
        public override PerkType Type => PerkType.StrongLeadership;

        /// <summary>
        /// Added as given, so the default is +20.
        /// </summary>
        [SerializeField] private int cohesionIncrease = 20;
        /// <summary>
        /// 7200 ticks by default, 1.5 times the 4800 of ThievesAmongUs.
        /// </summary>
        [SerializeField] private int timeInTicks = 7200;
        public int TimeInTicks => timeInTicks;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Constant while active, since ticksActive is not read.
            modifiers.Cohesion.CohesionOffsetModifications.Add(perkId, 
                () => cohesionIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the cohesion collection Apply writes to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Cohesion.CohesionOffsetModifications;
        }
    }
}
