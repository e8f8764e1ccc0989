/*
 * Option costs come in two stages. An IJourneyEventOptionCost produces an
 * IJourneyEventOptionCostResult through ToResult. The result takes its journey through a
 * write-only setter, gives a description and can apply itself. It also converts to a DTO whose
 * ToModel produces a result again.
 */
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs
{
    public interface IJourneyEventOptionCost
    {
        IJourneyEventOptionCostResult ToResult();
    }

    public interface IJourneyEventOptionCostResult
    {
        /// <summary>
        /// Set-only: the journey can be assigned but not read back through this interface.
        /// </summary>
        IJourney Journey { set; }
        string Description { get; }
        void Apply();
        IJourneyEventOptionCostResultDto ToDto();
    }

    /// <summary>
    /// Variant that adds a plain Text string on top of the normal description.
    /// </summary>
    public interface IJourneyEventOptionCostResultTextOnly : IJourneyEventOptionCostResult
    {
        string Text { get; }
    }
    
    public interface IJourneyEventOptionCostResultDto
    {
        IJourneyEventOptionCostResult ToModel();
    }
}
