/*
 * Base for triggered event definitions: the type is sealed to Triggered and each subclass
 * implements TriggeredBy.
 */
using System;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    [Serializable]
    public abstract class TriggeredEventDefinition : EventDefinition, ITriggeredEventDefinition
    {
        public sealed override EventType Type => EventType.Triggered;
        
        public abstract void TriggeredBy(IMessageTriggers triggers, IMessageContext context);
    }
}
