/*
 * Weighted group of journey event definitions that tests an IJourneyState with Matches and lists
 * EnabledEvents separately from AllEvents.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events;

namespace RALVALOR.Core.Models.Journeys.Events.Categories
{
    public interface IJourneyEventCategory 
    {
        int Weight { get; }
        bool Matches(IJourneyState state);
        IEnumerable<IJourneyEventDefinition> EnabledEvents { get; }
        IEnumerable<IJourneyEventDefinition> AllEvents { get; }
    }
}
