/*
 * Defines a scheduled, non-weighted event in the LocustHive chain that makes the chain's agent
 * disappear once at least minimumAgents agents exist. ConditionsFulfilled copies
 * eventChainContext.Agent into context.Agent, and OptionOneSelect reads the agent back from the
 * context. The conditions must therefore run before the option for the right agent to be removed.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class HiveWound : EventDefinition, IScheduledEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 2;

        public override EventId Id => EventId.HiveWound;
        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.LocustHive;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Fails when the chain's agent has already disappeared, so the same agent is not
            // removed twice.
            if (environment.Agents.Count() < minimumAgents || eventChainContext.Agent.IsDisappeared)
            {
                return false;
            }

            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
        }
    }
}
