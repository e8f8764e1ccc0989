/*
 * Runtime form of an outcome. It reads its weight from its definition and wraps each effect
 * definition in a JourneyEventEffect bound to the journey.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes
{
    public class JourneyEventOutcome : IJourneyEventOutcome
    {
        public JourneyEventOutcome(IJourneyEventOutcomeDefinition definition, IJourney journey)
        {
            Definition = definition;

            // The effect list is built once here, so later changes to the definition's effects are
            // not picked up.
            Effects = definition.Effects
                .Select(d => new JourneyEventEffect(d, journey))
                .Cast<IJourneyEventEffect>()
                .ToList();
        }

        public IJourneyEventOutcomeDefinition Definition { get; }
        public int Weight => Definition.Weight;
        public List<IJourneyEventEffect> Effects { get; }
    }
}
