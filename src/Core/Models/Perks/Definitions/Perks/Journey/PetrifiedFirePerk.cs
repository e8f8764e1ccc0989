/*
 * Applies a negative shadow-death probability entry under the perk id, and reports the collection
 * it changes.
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
    public class PetrifiedFirePerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_PetrifiedFire;

        /// <summary>
        /// Stored as a positive magnitude and negated in Apply, so the default 0.1 contributes
        /// -0.1. Entering a negative number would reverse the sign of the entry.
        /// </summary>
        [SerializeField] float tentacleChanceReduction = 0.1f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Writes into the ProbabilityMultiplier member chosen by the selector. The lambda
            // reads the field on each call, so later changes to it are seen.
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(perkId, m => m.ProbabilityMultiplier, 
                () => -tentacleChanceReduction,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions);
        }

        /// <summary>
        /// Matches the single collection Apply adds to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
        }
    }
}
