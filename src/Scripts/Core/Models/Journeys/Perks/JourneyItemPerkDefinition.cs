/*
 * Abstract base for journey item perk definitions, plus the id struct that keys their modifier
 * entries.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Perks {
    [Serializable]
    public abstract class JourneyItemPerkDefinition : IJourneyItemPerkDefinition {
        public abstract JourneyItem Type { get; }
        public abstract void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers);
        public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers);

        /// <summary>
        /// Removal is derived from GetModifications, so a subclass must list every modification set
        /// its Apply writes to, or those entries stay behind.
        /// </summary>
        public void Remove(JourneyItemPerkId id, Modifiers modifiers) {
            GetModifications(modifiers).ForEach(m => m.Remove(id));
        }
    }
    
    public readonly struct JourneyItemPerkId {
        public int Id { get; }
        public JourneyItem Type { get; }

        public JourneyItemPerkId(int id, JourneyItem type) {
            Id = id;
            Type = type;
        }
    }
}
