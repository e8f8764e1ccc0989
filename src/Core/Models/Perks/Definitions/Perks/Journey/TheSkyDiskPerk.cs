/*
 * Makes two entries under the same perk id: a positive research-points outcome on the tinkery task
 * and a positive agent fear offset. GetModifications yields both collections in the order Apply
 * writes them. Adding or removing an effect means changing both methods.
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
    public class TheSkyDiskPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_TheSkyDisk;

        /// <summary>
        /// Default 0.12 is added as given to the research-points outcome.
        /// </summary>
        [SerializeField] private float researchPointProductionIncrease = 0.12f;
        /// <summary>
        /// An int, unlike the float research value. It is added as given with a default of +5.
        /// </summary>
        [SerializeField] private int fearOffsetIncrease = 5;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Both Add calls share perkId and the same restriction arrays, so one application
            // scopes the two effects identically.
            modifiers.Buildings.Tinkery.Task.ResearchPointsOutcomeModifications.Add(perkId,
            () => researchPointProductionIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
            // The same default magnitude of 5 that LostOnAJourney starts from, but constant,
            // because ticksActive is not read.
            modifiers.Agent.Fear.FearOffsetModifications.Add(perkId, 
                () => fearOffsetIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Both collections are yielded. Dropping one would leave that entry unreported.
            yield return modifiers.Buildings.Tinkery.Task.ResearchPointsOutcomeModifications;
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
