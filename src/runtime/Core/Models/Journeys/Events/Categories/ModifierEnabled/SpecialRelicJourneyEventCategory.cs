/*
 * Journey event category whose events qualify only when the journey's modifiers turn on special
 * relic events.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories.ModifierEnabled
{
    /// <summary>
    ///     Represents the special case of learning about a relic
    /// </summary>
    [System.Serializable]
    public class SpecialRelicJourneyEventCategory : JourneyEventCategory
    {
        [SerializeField]
        private EventDefinitions events = new EventDefinitions();

        /// <inheritdoc />
        public override bool Matches(IJourneyState state)
        {
            // Unlike the threshold categories, it has no serialized setting; matching rests
            // entirely on the modifier flag.
            return state.Modifiers.ShowSpecialRelicEvents;
        }

        /// <inheritdoc />
        protected override IEnumerable<JourneyEventDefinition> EventInstances => events.Instances;
    }
}
