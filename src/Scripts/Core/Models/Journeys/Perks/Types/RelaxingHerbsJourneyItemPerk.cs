/*
 * Perk with two effects for one journey: a travel time multiplier entry, 0.1 by default, and
 * enabling the sleep full-satisfaction modification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks.Types {
    [Serializable]
    public class RelaxingHerbsJourneyItemPerk : JourneyItemPerkDefinition {
        [SerializeField] private float travelTimeIncrease = 0.1f;

        public override JourneyItem Type => JourneyItem.RelaxingHerbs;

        public override void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers) {
            modifiers.Journey.TravelTimeMultiplierModifications.AddJourney(id, () => travelTimeIncrease, journeyId);
            modifiers.Agent.Needs.Sleep.EnableFullSatisfactionModification.EnableJourney(id, journeyId);
        }

        /// <summary>
        /// Yields both sets that Apply touches, so the inherited Remove clears both under the same
        /// id.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers) {
            yield return modifiers.Journey.TravelTimeMultiplierModifications;
            yield return modifiers.Agent.Needs.Sleep.EnableFullSatisfactionModification;
        }
    }
}
