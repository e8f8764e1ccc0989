/*
 * Adds a negative production-time entry to the stone pit task under the perk id, and reports the
 * stone pit task collection it modifies.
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
    public class SledgeHammersPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_SledgeHammers;

        /// <summary>
        /// Default 0.25 is stored positive, and Apply negates it, so the entry is -0.25.
        /// </summary>
        [SerializeField] private float productionTimeDecrease = 0.25f;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive, int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, 
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Only the stone pit task collection is touched, unlike the all-buildings
            // production-time entry SunkenSpirit adds.
            modifiers.Buildings.StonePit.Task.ProductionTimeModifications.Add(perkId, 
                () => -productionTimeDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        /// <summary>
        /// Yields the collection Apply writes into, so it must follow any change of target there.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.StonePit.Task.ProductionTimeModifications;
        }
    }
}
