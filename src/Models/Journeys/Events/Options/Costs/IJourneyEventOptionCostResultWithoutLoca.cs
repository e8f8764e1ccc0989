/*
 * A subtype of IJourneyEventOptionCostResult that declares nothing further.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs
{
    public interface IJourneyEventOptionCostResultWithoutLoca : IJourneyEventOptionCostResult
    {
    }
}
