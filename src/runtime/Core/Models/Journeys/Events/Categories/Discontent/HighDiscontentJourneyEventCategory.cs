/*
 * Journey event category that matches once discontent reaches a configurable threshold.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories.Discontent
{
    /// <summary>
    ///     Represents high discontent events that can occur during a journey.
    /// </summary>
    [System.Serializable]
    public class HighDiscontentJourneyEventCategory : JourneyEventCategory
    {
        /// <summary>
        /// Inclusive lower bound: with the default 50, discontent 50 matches and 49 does not.
        /// </summary>
        [SerializeField]
        private int minDiscontent = 50;
        
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            // Only the enabled flag and this threshold decide matching here.
            return state.Discontent >= minDiscontent;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
