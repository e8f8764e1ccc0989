/*
 * Perk that adds a journey-scoped entry to the fear modifications, with fearReduction defaulting
 * to -20.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks.Types {
    [Serializable]
    public class PetrifiedFireJourneyItemPerk : JourneyItemPerkDefinition {
        [SerializeField] private int fearReduction = -20;

        public override JourneyItem Type => JourneyItem.PetrifiedFire;

        public override void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers) {
            // The delegate reads the field when it is evaluated, so a changed serialized value
            // takes effect without reapplying the perk.
            modifiers.Journey.FearModifications.AddJourney(id, () => fearReduction, journeyId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers) {
            yield return modifiers.Journey.FearModifications;
        }
    }
}
