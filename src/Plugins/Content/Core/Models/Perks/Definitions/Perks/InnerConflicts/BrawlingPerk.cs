/*
 * Adds a brawling score entry under the perk id and reports the behaviour collection it writes to.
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
    public class BrawlingPerk : PerkDefinition
    {
        /// <summary>
        /// Has no initializer, so it is 0 unless a serialized value sets it. In that case the
        /// entry's value is 0.
        /// </summary>
        [SerializeField]
        private int brawlingScore;
        public override PerkType Type => PerkType.Brawling;
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The lambda reads brawlingScore on each call, so a value set after Apply is seen.
            modifiers.Agent.Behaviour.BrawlingScoreModifications.Add(perkId,
                () => brawlingScore,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, 
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the brawling-score collection, matching Apply.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Behaviour.BrawlingScoreModifications;
        }
    }
}
