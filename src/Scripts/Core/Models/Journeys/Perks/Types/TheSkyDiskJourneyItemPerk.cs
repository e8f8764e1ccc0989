/*
 * Perk that adds a journey-scoped fear entry, 10 by default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks.Types {
    [Serializable]
    public class TheSkyDiskJourneyItemPerk : JourneyItemPerkDefinition {
        [SerializeField] private int fearOffsetIncrease = 10;

        public override JourneyItem Type => JourneyItem.TheSkyDisk;

        public override void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers) {
            // Writes to the same fear modifications as the petrified fire perk, which is -20 by
            // default, under an id with a different item type.
            modifiers.Journey.FearModifications.AddJourney(id, () => fearOffsetIncrease, journeyId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers) {
            yield return modifiers.Journey.FearModifications;
        }
    }
}
