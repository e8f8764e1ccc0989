/*
 * Pairs an effect definition with a journey. GetResult asks the definition to build a result for
 * the given event, and JourneyEventOption then attaches the journey and event to that result.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public class JourneyEventEffect : IJourneyEventEffect
    {
        private readonly IJourneyEventEffectDefinition _definition;
        private readonly IJourney _journey;

        public JourneyEventEffect(IJourneyEventEffectDefinition definition, IJourney journey)
        {
            _definition = definition;
            _journey = journey;
        }

        public IJourneyEventEffectResult GetResult(IJourneyEvent evt) => _definition.ToResult(evt);
    }
}
