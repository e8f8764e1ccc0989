/*
 * Perk that adds a journey-scoped travel time multiplier entry, 0.2 by default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks.Types {
    [Serializable]
    public class SledgeHammersJourneyItemPerk : JourneyItemPerkDefinition {
        [SerializeField] private float travelTimeMultiplierIncrease = 0.2f;

        public override JourneyItem Type => JourneyItem.SledgeHammers;

        public override void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers) {
            // Shares TravelTimeMultiplierModifications with the relaxing herbs perk; the two ids
            // carry different item types.
            modifiers.Journey.TravelTimeMultiplierModifications.AddJourney(id, () => travelTimeMultiplierIncrease, journeyId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers) {
            yield return modifiers.Journey.TravelTimeMultiplierModifications;
        }
    }
}
