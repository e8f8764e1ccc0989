/*
 * A concrete option of a running event: its availability, IsBlue flag, index, definition, cost
 * results and outcomes. Choose returns an int paired with the effect results for the given event.
 * GetEffectsWithProbability returns every possible effect list, each paired with a float
 * probability. ToDto converts the option to a JourneyOptionDto.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;

namespace RALVALOR.Core.Models.Journeys.Events.Options
{
    public interface IJourneyEventOption
    {
        bool IsAvailable { get; }
        bool IsBlue { get; }
        /// <summary>
        /// The index of this option, alongside the list position in IJourneyEvent.Options.
        /// </summary>
        int Index { get; }
        IJourneyEventOptionDefinition Definition { get; }
        IList<IJourneyEventOptionCostResult> Costs { get; }
        IList<IJourneyEventOutcome> Outcomes { get; }
        Tuple<int, IList<IJourneyEventEffectResult>> Choose(IJourneyEvent evt);
        IList<Tuple<float, IList<IJourneyEventEffectResult>>> GetEffectsWithProbability(IJourneyEvent evt);
        JourneyOptionDto ToDto();
    }
}
