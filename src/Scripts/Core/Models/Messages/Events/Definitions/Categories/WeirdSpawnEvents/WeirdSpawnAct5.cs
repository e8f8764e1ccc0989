/*
 * Defines an event that fires when the time of day changes to Day in act five with no current
 * disaster. It requires agents with the LowSpiritualWeird perk to stay below a share of the
 * population. It then picks a population-scaled number of agents without that perk and stores them
 * in the message context. Option one gives those agents the perk. Options two to four each spend a
 * resource and are enabled only when enough of it is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdSpawnEvents
{
    [Serializable]
    public class WeirdSpawnAct5 : TriggeredEventDefinition
    {
        public override EventId Id => EventId.WeirdSpawnAct5;
        public override EventChainId EventChainId => EventChainId.WeirdSpawnAct5;

        [Header("Conditions")]
        [SerializeField] private int baseAgents = 1;
        /// <summary>
        /// Cap on the share of agents that already have the perk. The event stops passing once that
        /// count reaches this fraction of the population.
        /// </summary>
        [SerializeField] private float maxWeirdAgentPercentage = 0.33f;
        /// <summary>
        /// Used as a divisor: one extra agent is picked per this many agents in the population.
        /// </summary>
        [SerializeField] private int percentageOfAgentsConverted = 10;

        [Header("Options")]
        [SerializeField] private int influenceCost = 100;
        [SerializeField] private int copperCost = 100;
        [SerializeField] private int relicCost = 1;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.CurrentAct != ActId.Five ||
                environment.CurrentDisaster != null)
            {
                return false;
            }
            // With 30 agents, 0.33 * 30 = 9.9, so nine agents with the perk still pass and ten
            // reject the event.
            if (environment.Agents.Count(agent => environment.AgentHasPerk(agent.Id, PerkType.LowSpiritualWeird)) >=
                maxWeirdAgentPercentage * environment.NumberOfAgents)
            {
                return false;
            }
            
            var notHavingLowSpiritualWeird = environment.Agents
                .Where(agent => !environment.AgentHasPerk(agent.Id, PerkType.LowSpiritualWeird))
                .ToList();
            // With 30 agents and the defaults, 1 + floor(30 / 10f) = 4 agents are drawn from those
            // without the perk.
            context.Agents = notHavingLowSpiritualWeird.TakeRandom(baseAgents + Mathf.FloorToInt(environment.NumberOfAgents / (float)percentageOfAgentsConverted));
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[]
        {
        EventOption.One,
        EventOption.Two,
        EventOption.Three,
        EventOption.Four
        };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The perk goes to the agents picked in the conditions.
            var agents = context.Agents.ToArray();
            effects.AddPerk(PerkType.LowSpiritualWeird, agents);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        /// <summary>
        /// Each cost option compares total stored stock with the amount its select method removes.
        /// Copper and relic follow the same pattern below.
        /// </summary>
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Copper, copperCost);
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.Copper) >= copperCost;
        }

        public override void OptionFourSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Relic, relicCost);
        }

        public override bool OptionFourConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.Relic) >= relicCost;
        }

        /// <summary>
        /// Registers a time-of-day change to Day as this event's trigger.
        /// </summary>
        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            triggers.OnTimeOfDayChanged(TimeOfDay.Day);
        }
    }
}
