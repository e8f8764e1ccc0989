/*
 * Perk with no modifier effect: Apply does nothing and GetModifications yields nothing, so the
 * inherited Remove also does nothing.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks.Types {
    [Serializable]
    public class RegalCloakJourneyItemPerk : JourneyItemPerkDefinition {
        public override JourneyItem Type => JourneyItem.RegalCloak;

        public override void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers) {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers) {
            yield break;
        }
    }
}
