/*
 * Supplies one shared condition that always passes and is never blue; GetCondition hands it out
 * for the None id.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances
{
    public class NoneJourneyEventOptionCondition : IJourneyEventOptionCondition
    {
        public static NoneJourneyEventOptionCondition Instance { get; } = new();

        public bool IsFulfilled(IJourneyState journeyState) => true;

        public bool IsBlue => false;
    }
}
