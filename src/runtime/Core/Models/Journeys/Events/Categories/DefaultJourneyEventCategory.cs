/*
 * Fallback journey event category whose events come from serialized data and which matches any
 * journey state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories
{
    /// <summary>
    ///     Represents a default category for journey events.
    /// </summary>
    [System.Serializable]
    public class DefaultJourneyEventCategory : JourneyEventCategory
    {
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            // No condition on the state, so these events always qualify.
            return true;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
