/*
 * Static description of an option: a string id, a gating condition id, outcome definitions and
 * cost definitions, with costs exposed as a concrete mutable List.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;

namespace RALVALOR.Core.Models.Journeys.Events.Options
{
    public interface IJourneyEventOptionDefinition
    {
        string Id { get; }
        /// <summary>
        /// Holds a JourneyEventOptionConditionId, which may be None.
        /// </summary>
        JourneyEventOptionConditionId Condition { get; }
        IList<IJourneyEventOutcomeDefinition> Outcomes { get; }
        List<IJourneyEventOptionCost> Costs { get; }
    }
}
