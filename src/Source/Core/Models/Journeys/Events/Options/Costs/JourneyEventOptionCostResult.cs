/*
 * Base for a concrete cost paid when an option is chosen. Journey must be set before Apply,
 * because both subclasses here read it there.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs
{
    public abstract class JourneyEventOptionCostResult : IJourneyEventOptionCostResult
    {
        public abstract void Apply();

        public abstract IJourneyEventOptionCostResultDto ToDto();

        public abstract string Description { get; }

        public IJourney Journey { get; set; }
    }
}
