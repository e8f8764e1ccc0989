/*
 * Weighted regular event in the character trait manipulation chain that targets one random agent.
 * Option one sets that agent's neuroticism to a fixed value; option two costs influence instead.
 * ConditionsFulfilled checks act, earlier events, trait values and agent count, and stores the
 * picked agent in the message context only when all pass. Both option handlers rely on that stored
 * agent, and option two is offered only while enough influence is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CharacterTraitManipulation
{
    [Serializable]
    public class ProtectionManipulation : WeightedEventDefinition
    {
        public override EventId Id => EventId.ProtectionManipulation;

        public override EventType Type => EventType.Regular;

        public override IEnumerable<EventOption> AvailableOptions { get; } =
            new[] { EventOption.One, EventOption.Two };

        public override Models.Messages.Events.Chains.EventChainId EventChainId =>
            Models.Messages.Events.Chains.EventChainId.CharacterTraitManipulation;

        [Header("Conditions")]
        [SerializeField] int maximumNeuroticism = 1;
        [SerializeField] int minimumAgents = 3;

        [Header("Effects")]
        [SerializeField] int influenceCost = 10;
        [SerializeField] int neuroticismValueTo = 2;

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Blocks only when both earlier events were shown; either one alone does not.
            var eventConditionNotFulfilled = environment.EventWasShown(EventId.ProtectionCost)
                                             && environment.EventWasShown(EventId.ProtectionImprovementChoice);

            var agentConditionNotFulfilled = environment.Agents.Any(
                agent => agent.BasicTraits.Neuroticism.Value >= maximumNeuroticism);

            var agentCountConditionNotFulfilled = environment.Agents.Count() < minimumAgents;

            // Example: in act Three with 4 agents all at neuroticism 0 and only ProtectionCost
            // shown, every part is false and the event may fire.
            var anyConditionNotFulfilled = environment.CurrentAct < Acts.ActId.Three ||
                                           eventConditionNotFulfilled ||
                                           agentConditionNotFulfilled ||
                                           agentCountConditionNotFulfilled;
            
            if (anyConditionNotFulfilled)
            {
                return false;
            }

            // Set only after every check passes, so the option handlers depend on
            // ConditionsFulfilled having returned true first.
            context.Agent = environment.Agents.TakeRandomOne();

            return true;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.SetAgentTrait(context.Agent, BasicTraitType.Neuroticism, neuroticismValueTo);
        }

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionTwoConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Inclusive: with the default cost of 10, exactly 10 stored influence is enough.
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }
    }
}
