/*
 * Defines a three-option opinion-spawn event that becomes available from act two onward. It picks
 * two sets of agents by personality traits, stores them in the message context, and then shifts
 * their Protection and Improvement opinions according to the chosen option. Options one and two
 * read the stored agents by position, so they rely on the order set in ConditionsFulfilled. Option
 * three spends influence instead and is offered only when the center storage holds enough.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    using System;
    using Definitions;
    using Chains;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using Agents;
    using ResourceStorages;
    using Acts;
    using Quadrants;
    using Util.Randomness;
    using Factions;

    [Serializable]
    public class ProtectionImprovementChoice : WeightedEventDefinition
    {
#region Fields

        /// <summary>
        /// Number of agents drawn from each set; the options read context.Agents at positions 0 to
        /// 3, which matches the default of 2 per side.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int opinionChangedAgentsPerSide = 2;
        
        [SerializeField]
        private int minimumNeuroticism = 2;
        
        [SerializeField]
        private int minimumAgreeableness = 2;

        [Header("Effect Values")]
        [SerializeField]
        private int highInfluenceCost = 50;

        [SerializeField]
        private int opinionChange = 20;
        
        [SerializeField]
        private int minorOpinionChange = 10;
#endregion
#region Interface Implementation

        public override EventId Id => EventId.ProtectionImprovementChoice;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Acts are compared by order, so any act before Two blocks the event.
            if (environment.CurrentAct < ActId.Two)
            {
                return false;
            }
            
            // First set: agents whose neuroticism is at least the minimum.
            var agentsWithHighN = new List<Agent>(environment.Agents.Where(agent => agent.BasicTraits.Neuroticism.Value >= minimumNeuroticism));
            
            if (agentsWithHighN.Count < opinionChangedAgentsPerSide)
            {
                return false;
            }

            // Second set: agents outside the first set whose agreeableness meets its minimum, so
            // no agent can appear in both sets.
            var agentsWithLowN = new List<Agent>(environment.Agents
                                                     .Where(agent => !agentsWithHighN.Contains(agent))
                                                     .Where(agent => agent.BasicTraits.Agreeableness.Value >= minimumAgreeableness));
            
            if (agentsWithLowN.Count < opinionChangedAgentsPerSide)
            {
                return false;
            }
            
            if (environment.Agents.Count() < opinionChangedAgentsPerSide * 2)
            {
                return false;

            }
            
            // Writing context.Agents is a side effect of the condition check. The first set's
            // picks come first, so with the default of 2, indices 0 and 1 hold high-neuroticism
            // agents and indices 2 and 3 hold agents from the agreeableness set.
            context.Agents = agentsWithHighN.TakeRandom(opinionChangedAgentsPerSide)
                                     .Concat(agentsWithLowN.TakeRandom(opinionChangedAgentsPerSide))
                                     .ToList();
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // With the defaults, agents 0 and 1 gain +20 Protection and agent 1 loses 10
            // Improvement. Agents 2 and 3 gain 10 Improvement, and agent 3 also loses 10
            // Protection.
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.Protection, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Protection, opinionChange);
            
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Improvement, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.Improvement, minorOpinionChange);
            
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Protection, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Improvement, minorOpinionChange);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Mirror of option one with the defaults: agents 2 and 3 gain +20 Improvement and
            // agent 3 loses 10 Protection. Agents 0 and 1 gain 10 Protection, and agent 1 loses 10
            // Improvement.
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.Improvement, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Improvement, opinionChange);
            
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Protection, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.Protection, minorOpinionChange);

            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Protection, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Improvement, -minorOpinionChange);
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Spends influence, 50 by default, and changes no opinions.
            effects.RemoveAmountFromStorage(ResourceType.Influence, highInfluenceCost);
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Checks the center quadrant against the same cost that option three removes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= highInfluenceCost;
        }

 #endregion
    }
}
