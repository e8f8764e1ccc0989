/*
 * Defines a one-option locust event in which an agent who is bedbound or mutilated disappears.
 * ConditionsFulfilled picks a random agent that holds either perk. It rejects the event when the
 * locust perk is inactive or the pick is null, and otherwise stores the agent in the message
 * context. LocustInfection's option one and LocustLarvae add these perks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class SurgeryComplications : WeightedEventDefinition
    {
        public override EventId Id => EventId.SurgeryComplications;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustInfection;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Either perk qualifies, and an agent that holds both still appears only once in the
            // filtered sequence.
            var bedboundAgent = environment.Agents
                .Where(a => environment.AgentHasPerk(a.Id, PerkType.Bedbound)
                            || environment.AgentHasPerk(a.Id, PerkType.Mutilated))
                .TakeRandomOne();
            if (!environment.PerkIsActive(PerkType.LocustDisaster)
                || bedboundAgent == null)
            {
                return false;
            }

            context.Agent = bedboundAgent;
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Acts on the agent stored by ConditionsFulfilled.
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
        }
    }
}
