using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories.Fear
{
    /// <summary>
    ///     Represents high fear events that can occur during a journey.
    /// </summary>
    [System.Serializable]
    public class HighFearJourneyEventCategory : JourneyEventCategory
    {
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();

        [SerializeField]
        private int minFear = 50;

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            return state.Fear >= minFear;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
