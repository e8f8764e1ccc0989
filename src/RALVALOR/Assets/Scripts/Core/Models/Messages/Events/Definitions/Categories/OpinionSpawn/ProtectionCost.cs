/*
 * Defines a weighted OpinionSpawn event that singles out one fearful, neurotic agent. One option
 * pushes that agent toward the Protection faction, and the other spends influence.
 * ConditionsFulfilled tests eligibility and, on success, writes a randomly chosen agent into the
 * message context and the Center quadrant into the chain context. OptionOneSelect reads
 * context.Agent, so it relies on that call having succeeded first. Option two spends a fixed
 * influence amount and is offered only when the center quadrant can cover it.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    using System;
    using Definitions;
    using Chains;
    using UnityEngine;
    using ResourceStorages;
    using System.Linq;
    using System.Collections.Generic;
    using Util.Randomness;
    using Agents;
    using Attributes;
    using Factions;
    using Quadrants;
    
    [Serializable]
    public class ProtectionCost : WeightedEventDefinition
    {
#region Fields

        [Header("Conditions")]

        [SerializeField]
        private int minimumTicks = 2400;
        
        [SerializeField]
        private int minimumAgentFear = 40;
        
        [SerializeField]
        private int minimumNeuroticism = 2;
        
        [SerializeField]
        private int minimumAgents = 3;
        
        [Header("Effect Values")]

        [SerializeField]
        private int opinionChange = 20;
        
        [SerializeField]
        private int agentFearChange = 20;
        
        [SerializeField]
        private int influenceCost = 10;
#endregion
#region Interface Implementation

        public override EventId Id => EventId.ProtectionCost;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // An agent is eligible only if it meets both inclusive thresholds: neuroticism at
            // least 2 and fear at least 40.
            var eligibleAgents = environment.Agents.Where(agent => agent.BasicTraits.Neuroticism.Value >= minimumNeuroticism)
                                                     .Where(agent => agent.Fear.Value >= minimumAgentFear)
                                                     .ToList();
            
            // The minimum agent count is checked against all agents, not just eligible ones, so
            // one eligible agent among three is enough.
            if (environment.TimeInTicks >= minimumTicks
                && eligibleAgents.Any()
                && environment.Agents.Count() >= minimumAgents)
            {
                // These writes happen only on the true path, so a failed check leaves both
                // contexts unchanged.
                eventChainContext.Quadrant = QuadrantId.Center;
                
                // TakeRandomOne picks from the filtered list, which is non-empty here because Any
                // was checked above.
                context.Agent = eligibleAgents.TakeRandomOne();
                
                return true;
            }

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Opinion moves symmetrically for the same agent: with the default of 20, Protection
            // rises by 20 and Improvement drops by 20. Fear then rises by 20 as well.
            effects.ChangeFactionOpinion(context.Agent, FactionType.Protection, opinionChange);
            effects.ChangeFactionOpinion(context.Agent, FactionType.Improvement, -opinionChange);

            effects.ChangeAgentFear(context.Agent, agentFearChange);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // This uses the same influenceCost as OptionTwoSelect, so the option is available only
            // when the center quadrant holds at least 10 influence by default.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }

 #endregion
    }
}
