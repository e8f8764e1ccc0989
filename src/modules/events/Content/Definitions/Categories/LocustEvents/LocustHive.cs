/*
 * Defines a two-option locust event tied to an agent whose current behaviour step is hunting
 * locust hives at the hunters' hall. ConditionsFulfilled requires the locust perk, at least
 * minimumAgents agents and at least one agent on that step. It stores a random agent on that step
 * in the event chain context, not the message context. Option one adds a colony-wide perk and asks
 * the effects to schedule the HiveWound event, using the configured delay and chance.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.BehaviourTree;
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
    public class LocustHive : WeightedEventDefinition
    {
        public override EventId Id => EventId.LocustHive;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustHive;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 3;

        /// <summary>
        /// The delay in ticks and the chance value passed to ScheduleEventWithChance when option
        /// one schedules HiveWound.
        /// </summary>
        [SerializeField, Header("Options")]
        private int ticksToNextEvent = 960;
        [SerializeField] private float followUpChance = 0.35f;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The All test rejects the event when no agent is on the hive-killing step, which
            // includes an empty agent list. Passing it ensures the Where filter below has at least
            // one match.
            if (!environment.PerkIsActive(PerkType.LocustDisaster)
                || environment.Agents.Count() < minimumAgents 
                || environment.Agents.All(agent =>
                    agent.CurrentBehaviourStep != BehaviourStep.HuntersHall_KillingLocustHives))
            {
                return false;
            }
            
            eventChainContext.Agent = environment.Agents
                .Where(agent => agent.CurrentBehaviourStep == BehaviourStep.HuntersHall_KillingLocustHives)
                .TakeRandomOne();
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.PeaceForTheDead);
            effects.ScheduleEventWithChance(EventId.HiveWound, ticksToNextEvent, followUpChance);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            
        }
    }
}
