/*
 * Base for journey event categories: subclasses supply their event instances and a Matches rule on
 * journey state, while this class keeps the serialized enabled flag and weight and filters events
 * by each event's own enabled flag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories
{
    [System.Serializable]
    public abstract class JourneyEventCategory : IJourneyEventCategory
    {
        [SerializeField]
        private bool enabled = true;

        /// <summary>
        /// Serialized weight exposed through Weight, defaulting to 10 for each category.
        /// </summary>
        [SerializeField]
        private int weight = 10;

        /// <inheritdoc />
        public IEnumerable<IJourneyEventDefinition> EnabledEvents => EventInstances.Where(evt => evt.IsEnabled);

        /// <inheritdoc />
        public IEnumerable<IJourneyEventDefinition> AllEvents => EventInstances;

        /// <inheritdoc />
        public bool IsEnabled => enabled;

        /// <inheritdoc />
        public abstract bool Matches(IJourneyState state);

        /// <inheritdoc />
        public int Weight => weight;

        /// <summary>
        ///     List of all event instances associated with this category
        /// </summary>
        /// <returns>All event instances</returns>
        protected abstract IEnumerable<JourneyEventDefinition> EventInstances { get; }
    }
}
