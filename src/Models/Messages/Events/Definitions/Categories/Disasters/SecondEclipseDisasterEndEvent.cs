/*
 * Defines the single-option event fired when the second eclipse disaster ends, and it shares that
 * chain with SecondEclipseDisasterEvent. Its option removes the perk the start event added.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters
{
    [System.Serializable]
    public class SecondEclipseDisasterEndEvent : TriggeredEventDefinition
    {
        public override EventId Id => EventId.SecondEclipseDisasterEnd;
        public override EventChainId EventChainId => EventChainId.SecondEclipseDisaster;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One};

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Every perk of this type is removed in one call, so it goes away even if the start
            // event ran more than once.
            effects.RemoveAllPerks(PerkType.SecondEclipseDisaster);
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The event is fired by the end of the second eclipse disaster.
            triggers.OnDisasterEnded(DisasterType.SecondEclipse);
        }
    }
}
