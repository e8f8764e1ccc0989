/*
 * Base for disaster events: fixes the event type to Disaster and makes subclasses name their
 * disaster type and supply the effects applied when it ends.
 */
using UnityEngine;
using RALVALOR.Core.Models.Disasters;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    [System.Serializable]
    public abstract class DisasterEventDefinition :
        EventDefinition,
        IDisasterEventDefinition
    {
        public override EventType Type => EventType.Disaster;
        public abstract void EndDisaster(IEventEffects eventEffects);

        public abstract DisasterType DisasterType { get; }
    }
}
