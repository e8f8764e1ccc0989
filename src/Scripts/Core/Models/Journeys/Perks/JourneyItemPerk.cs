/*
 * Binds one perk definition to a perk id, a journey id and the shared modifiers, so callers can
 * apply or remove the perk without passing those values along.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Journeys.Perks.Types;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks {
    public class JourneyItemPerk : IModifiable {
        private readonly JourneyItemPerkId _id;
        private readonly int _journeyId;
        private readonly IJourneyItemPerkDefinition _definition;
        private readonly Modifiers _modifiers;

        public JourneyItemPerk(JourneyItemPerkId id, int journeyId, IJourneyItemPerkDefinition definition, Modifiers modifiers) {
            _id = id;
            _journeyId = journeyId;
            _definition = definition;
            _modifiers = modifiers;
        }

        /// <summary>
        /// Recomputed from the definition on each access.
        /// </summary>
        public IEnumerable<IModifications> Modifications => _definition.GetModifications(_modifiers);

        public void ApplyModification() {
            _definition.Apply(_id, _journeyId, _modifiers);
        }

        /// <summary>
        /// Removal is keyed by _id, so it must be the same id that ApplyModification used.
        /// </summary>
        public void RemoveModification() {
            _definition.Remove(_id, _modifiers);
        }
    }
}
