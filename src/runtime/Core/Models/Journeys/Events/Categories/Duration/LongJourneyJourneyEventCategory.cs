using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories.Duration
{
    /// <summary>
    ///     Represents very long journey events that can occur during a journey.
    /// </summary>
    [System.Serializable]
    public class LongJourneyJourneyEventCategory : JourneyEventCategory
    {
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();
        
        [SerializeField]
        private int minSteps = 5;

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            return state.CurrentStep >= minSteps && !state.IsReturning;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
