/*
 * IJourneyEventEffect and IJourneyEventEffectDefinition both produce an IJourneyEventEffectResult
 * for a given event. A result is bound to a journey and an event, can be applied and restored, and
 * has long and short descriptions.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public interface IJourneyEventEffect
    {
        IJourneyEventEffectResult GetResult(IJourneyEvent evt);
    }

    public interface IJourneyEventEffectDefinition
    {
        IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent);
    }

    public interface IJourneyEventEffectResult
    {
        /// <summary>
        /// Set-only, unlike Event just below, which can also be read.
        /// </summary>
        IJourney Journey { set; }
        IJourneyEvent Event { get; set; }
        void Apply();
        void Restore();
        IJourneyEventEffectResultDto ToDto();
        string Description { get; }
        string ShortDescription { get; }
    }

    public interface IJourneyEventEffectResultTextOnly : IJourneyEventEffectResult
    {
        string Text { get; }
    }
}
