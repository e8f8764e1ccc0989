/*
 * Raises a fear event when enough anxious agents live in an established colony.
 * ConditionsFulfilled builds the list of agents at or above the neuroticism threshold and stores
 * it in context.Agents only on success. Option one then raises fear for exactly those agents, so
 * the condition check must run first on the same context. Options two and three instead spend
 * green medicine or influence, and each is offered only when the Center quadrant holds enough.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Fear
{

    [Serializable]
    public class NeuroticRumours : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;
        [SerializeField] private int minNeuroticism = 2;
        [SerializeField] private int minNeuroticAgents = 2;
        /// <summary>
        /// The event needs TimeInTicks strictly above this value; at exactly 2400 it is still
        /// rejected.
        /// </summary>
        [SerializeField] private int timeInTicksCondition = 2400;

        [Header("Options")]
        [SerializeField] private int agentFearIncrease = 75;
        [SerializeField] private int greenMedicineCost = 50;
        [SerializeField] private int influenceCost = 25;

        public override EventId Id => EventId.NeuroticRumours;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.NeuroticRumours;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Example with the defaults: five agents with neuroticism 1, 2, 2, 3 and 0 give a list
            // of three. That meets the minimum of two neurotic agents and the minimum of three
            // agents overall.
            var neurotics = environment
                .Agents
                .Where(agent => agent.BasicTraits.Neuroticism.Value >= minNeuroticism)
                .ToList();

            if (neurotics.Count < minNeuroticAgents ||
                environment.Agents.Count() < minimumAgents ||
                environment.TimeInTicks <= timeInTicksCondition)
            {
                return false;
            }

            // Stored only after every check passes, so a rejected evaluation leaves context.Agents
            // as it was.
            context.Agents = neurotics;

            return true;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment, 
            IMessageContext context, 
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // Iterates the list saved by ConditionsFulfilled. The set of affected agents is fixed
            // when the conditions are checked, even if traits change afterwards.
            foreach (var agent in context.Agents)
            {
                effects.ChangeAgentFear(agent, agentFearIncrease);
            }
        }

        public override void OptionTwoSelect(
            IMessageEnvironment environment, 
            IMessageContext context, 
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, greenMedicineCost);
        }

        public override bool OptionTwoConditionsMet(
            IMessageEnvironment environment, 
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.GreenMedicine, QuadrantId.Center) >= greenMedicineCost;
        }

        public override void OptionThreeSelect(
            IMessageEnvironment environment, 
            IMessageContext context, 
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionThreeConditionsMet(
            IMessageEnvironment environment, 
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Same rule as option two: with the default cost of 25, Center influence of 25 or more
            // enables option three.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }
    }
}
