/*
 * Makes an event option available only when the journey has two or more explorers, so three or
 * more also pass.
 */
using System;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Explorers
{
    [Serializable]
    public class AtLeastTwoExplorersJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        public override bool IsFulfilled(IJourneyState journeyState) => journeyState.NumberOfExplorers >= 2;
    }
}
