/*
 * Defines the single-option event fired when the locust disaster ends, and it shares the locust
 * chain with LocustDisasterEvent. Its option removes the locust perk that the start event added.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class LocustDisasterEndEvent : TriggeredEventDefinition
    {

        public override EventId Id => EventId.LocustDisasterEnd;
        public override EventChainId EventChainId => EventChainId.LocustDisaster;
        
        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One};
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Every locust perk is removed in one call, so it goes away even if the start event
            // ran more than once.
            effects.RemoveAllPerks(PerkType.LocustDisaster);
        }
        
        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The event is fired by the end of the locust disaster, not by a numbered stage as the
            // flood events are.
            triggers.OnDisasterEnded(DisasterType.Locust);
        }
    }
}
