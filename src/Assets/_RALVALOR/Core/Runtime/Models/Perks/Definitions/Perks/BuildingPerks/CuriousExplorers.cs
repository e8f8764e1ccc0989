/*
 * Perk definition that changes journeys. It raises the travel time multiplier and adds research
 * points per explored sector, both registered without restriction arrays. GetModifications yields
 * the two journey collections in the order Apply uses them.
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
    public class CuriousExplorers : PerkDefinition
    {
        /// <summary>
        /// Positive increase, registered as +0.3 by default with no sign flip.
        /// </summary>
        [SerializeField] private float journeyTravelTimeMultiplierIncrease = .3f;
        /// <summary>
        /// Default of 25 research points per sector explored.
        /// </summary>
        [SerializeField] private float researchPointGainPerSectorExplored = 25f;

        public override PerkType Type => PerkType.CuriousExplorers;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Only the id and value are passed, so neither journey modification receives the
            // caller's restriction arrays.
            modifiers.Journey.TravelTimeMultiplierModifications.Add(perkId, () => journeyTravelTimeMultiplierIncrease);
            modifiers.Journey.ResearchPointGainPerSectorExploredModifications.Add(perkId,
                () => researchPointGainPerSectorExplored);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Mirrors Apply: same two collections, same order.
            yield return modifiers.Journey.TravelTimeMultiplierModifications;
            yield return modifiers.Journey.ResearchPointGainPerSectorExploredModifications;
        }
    }
}
