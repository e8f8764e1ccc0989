/*
 * Raises an agent arguing score by a fixed offset under the perk id. The duration is exposed
 * through ITimeablePerkDefinition, and the behaviour collection it writes to is reported.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.InnerConflicts
{
    [Serializable]
    public class ArguingPerk : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Default 20 ticks, far shorter than the 4800 and 7200 of the other timed perks here.
        /// </summary>
        [SerializeField] private int timeInTicks = 20;
        public int TimeInTicks => timeInTicks;

        /// <summary>
        /// Added as a positive score, 200 by default.
        /// </summary>
        [SerializeField]
        private int arguingScoreOffset = 200;

        public override PerkType Type => PerkType.Arguing;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Constant value, because ticksActive is ignored, so the offset does not fall off over
            // the duration.
            modifiers.Agent.Behaviour.ArguingScoreModifications.Add(perkId,
                () => arguingScoreOffset,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, 
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the arguing-score collection Apply adds to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Behaviour.ArguingScoreModifications;
        }
    }
}
