/*
 * Perk tied to one JourneyItem type. Apply takes a perk id, a journey id and the Modifiers; Remove
 * needs only the perk id and the modifiers.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Perks
{
    public interface IJourneyItemPerkDefinition
    {
        JourneyItem Type { get; }
        void Apply(JourneyItemPerkId id, int journeyId, Modifiers modifiers);
        void Remove(JourneyItemPerkId id, Modifiers modifiers);
        IEnumerable<IModifications> GetModifications(Modifiers modifiers);
    }
}
