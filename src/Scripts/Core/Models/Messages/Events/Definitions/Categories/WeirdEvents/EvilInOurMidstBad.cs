/*
 * Defines the scheduled bad outcome of the EvilInOurMidst chain. Its conditions always pass and
 * copy the chain's agent into the message context. Its single option adds a Traumatized perk.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdEvents
{
    [Serializable]
    public class EvilInOurMidstBad : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.EvilInOurMidstBad;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.EvilInOurMidst;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The agent comes from the chain context set by EvilInOurMidst. Returning true
            // unconditionally means the event is shown whenever it is scheduled.
            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.Traumatized);
        }
    }
}
