/*
 * Defines a one-option follow-up locust event that depends on LocustInfection and shares its event
 * chain id. It can fire only while the locust perk is active and after LocustInfection was shown
 * with option three within ticksSinceLastEvent ticks. ConditionsFulfilled stores a random group of
 * agents and one agent from that group in the message context. The single option changes fear for
 * the whole group and gives the one agent the Mutilated perk.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class LocustLarvae : WeightedEventDefinition
    {
        public override EventId Id => EventId.LocustLarvae;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustInfection;

        [SerializeField, Header("Conditions")]
        private int ticksSinceLastEvent = 1440;
        [SerializeField] private int minimumAgents = 5;
        
        [SerializeField, Header("Options")]
        private int amountOfLocustAgents = 3;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The draw happens before the checks, but its result is stored only when all of them
            // pass.
            var locustAgents = environment.Agents.TakeRandom(amountOfLocustAgents);
            
            // Both agent counts must be met. With the defaults (5 and 3), the minimumAgents check
            // is the stricter one.
            if (!environment.PerkIsActive(PerkType.LocustDisaster) 
                || !environment.EventWasShown(EventId.LocustInfection, EventOption.Three, ticksSinceLastEvent)
                || environment.Agents.Count() < minimumAgents
                || environment.Agents.Count() < amountOfLocustAgents)
            {
                return false;
            }

            context.Agents = locustAgents;
            // The singled-out agent is drawn from the stored group, so the mutilated agent is also
            // one of the agents whose fear changes.
            context.Agent = context.Agents.TakeRandomOne();
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            foreach (var agent in context.Agents)
            {
                // Every agent in the group receives the same fear change of 100.
                effects.ChangeAgentFear(agent, 100);
            }
            
            effects.AddPerk(PerkType.Mutilated, context.Agent);
        }
    }
}
