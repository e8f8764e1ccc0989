/*
 * Defines the single-option event fired when the plague disaster ends, and it shares the plague
 * chain with PlagueDisasterEvent. Choosing its option changes nothing.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class PlagueDisasterEndEvent : TriggeredEventDefinition
    {
        public override EventId Id => EventId.PlagueDisasterEnd;
        public override EventChainId EventChainId => EventChainId.PlagueDisaster;
        
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One };
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        
        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The event is fired by the end of the plague disaster, not by a numbered stage.
            triggers.OnDisasterEnded(DisasterType.Plague);
        }
    }
}
