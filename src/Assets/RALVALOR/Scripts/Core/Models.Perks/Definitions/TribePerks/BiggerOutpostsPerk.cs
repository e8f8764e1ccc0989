/*
 * Bigger outposts tribe perk: adds two entries, a quadrant influence cost multiplier increase and
 * an increase to agents immigrated into outposts per five days. Both are keyed by the PerkId and
 * applied without restriction arrays or ticksActive. GetModifications reports those two quadrant
 * collections in the same order.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class BiggerOutposts : PerkDefinition
    {
        public override PerkType Type => PerkType.BiggerOutposts;

        /// <summary>
        /// The default of 0.5 is registered as this perk's entry in the influence cost multiplier
        /// modifications.
        /// </summary>
        [SerializeField]
        private float quadrantInfluenceCostMultiplierIncrease = 0.5f;

        /// <summary>
        /// Integer count, default 1, registered as this perk's entry in the outpost
        /// immigration-per-five-days modifications.
        /// </summary>
        [SerializeField]
        private int agentsImmigratedPerFiveDaysIncrease = 1;

        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Quadrants.InfluenceCostMultiplierModifications.Add(
                perkId,
                () => quadrantInfluenceCostMultiplierIncrease);
            modifiers.Quadrants.AgentsImmigratedInOutpostsPerFiveDaysModifications.Add(
                perkId,
                () => agentsImmigratedPerFiveDaysIncrease);
        }
        
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Quadrants.InfluenceCostMultiplierModifications;
            yield return modifiers.Quadrants.AgentsImmigratedInOutpostsPerFiveDaysModifications;
        }
    }
}
