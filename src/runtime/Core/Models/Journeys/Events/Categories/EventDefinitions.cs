using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories
{
    /// <summary>
    ///     Represents a collection of event definitions.
    /// </summary>
    [System.Serializable]
    public class EventDefinitions
    {
        [SerializeField]
        private List<JourneyEventDefinition> instances = new List<JourneyEventDefinition>();

        /// <summary>
        ///     Gets the instances of the journey event definitions.
        /// </summary>
        public IEnumerable<JourneyEventDefinition> Instances => instances;
    }
}
