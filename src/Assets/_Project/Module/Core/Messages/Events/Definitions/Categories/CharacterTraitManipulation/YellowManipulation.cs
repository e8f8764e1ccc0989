/*
 * Weighted regular event in the character trait manipulation chain aimed at one random agent.
 * Option one sets that agent's neuroticism and conscientiousness to fixed values, and option two
 * costs influence instead. ConditionsFulfilled gates it on act, earlier events, the two traits and
 * agent count, and stores the picked agent in the context only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CharacterTraitManipulation
{
    [Serializable]
    public class YellowManipulation : WeightedEventDefinition
    {
        public override EventId Id => EventId.YellowManipulation;

        public override EventType Type => EventType.Regular;

        public override IEnumerable<EventOption> AvailableOptions { get; } =
            new[] { EventOption.One, EventOption.Two };

        public override Models.Messages.Events.Chains.EventChainId EventChainId =>
            Models.Messages.Events.Chains.EventChainId.CharacterTraitManipulation;

        [Header("Conditions")]
        [SerializeField] int neuroticismThreshold;
        [SerializeField] int minimumAgents = 3;
        /// <summary>
        /// Also 0 unless set in the inspector; it is compared with at-or-above, like the
        /// neuroticism threshold.
        /// </summary>
        [SerializeField] int maximumConscientiousness;

        [Header("Effects")]
        [SerializeField] int influenceCost = 10;
        [SerializeField] int neuroticismValueTo = 2;
        [SerializeField] int conscientiousnessValueTo = 2;

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Both events must have been shown for this to block.
            var eventConditionNotFulfilled = environment.EventWasShown(EventId.YellowGroupJoins)
                                             && environment.EventWasShown(EventId.GreenYellowChoice);

            // The single & gives the same result as && here: an agent blocks only when both traits
            // reach their thresholds. Example: with thresholds 3 and 2, an agent at neuroticism 4
            // and conscientiousness 1 does not block, but one at 4 and 2 does.
            var agentConditionNotFulfilled = environment.Agents.Any(
                agent => agent.BasicTraits.Neuroticism.Value >= neuroticismThreshold &
                         agent.BasicTraits.Conscientiousness.Value >= maximumConscientiousness);

            var agentCountConditionNotFulfilled = environment.Agents.Count() < minimumAgents;

            var anyConditionNotFulfilled = environment.CurrentAct < Acts.ActId.Three ||
                                           eventConditionNotFulfilled ||
                                           agentConditionNotFulfilled ||
                                           agentCountConditionNotFulfilled;
            
            if (anyConditionNotFulfilled)
            {
                return false;
            }

            // Written only after all checks pass; both option handlers read this agent.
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
            // The same picked agent receives both values, with neuroticism set first.
            effects.SetAgentTrait(context.Agent, BasicTraitType.Conscientiousness, conscientiousnessValueTo);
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
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }
    }
}
