/*
 * Weighted outcomes of an option. A runtime outcome holds a weight, its effects and its
 * definition. A definition holds an id, a weight and effect definitions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes
{
    public interface IJourneyEventOutcome
    {
        int Weight { get; }
        List<IJourneyEventEffect> Effects { get; }
        IJourneyEventOutcomeDefinition Definition { get; }
    }

    public interface IJourneyEventOutcomeDefinition
    {
        string Id { get; }
        int Weight { get; }
        IEnumerable<IJourneyEventEffectDefinition> Effects { get; }
    }
}
