using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories.Discontent
{
    /// <summary>
    ///     Represents very high discontent events that can occur during a journey.
    /// </summary>
    [System.Serializable]
    public class VeryHighDiscontentJourneyEventCategory : JourneyEventCategory
    {
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();

        [SerializeField]
        private int minDiscontent = 100;

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            return state.Discontent >= minDiscontent;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
