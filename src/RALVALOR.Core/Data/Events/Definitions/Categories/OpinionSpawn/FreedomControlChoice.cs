/*
 * Defines an opinion-spawn event, from act two onward, that sets two open agents against two
 * conscientious ones over the Freedom and Control factions. ConditionsFulfilled builds two
 * disjoint candidate pools and checks that each can supply a full side. It then writes the four
 * picked agents into the context in a fixed order, which the option handlers index directly.
 * Options one and two each favour one side while softening the other, and option three spends a
 * larger Influence amount and is offered only when the center storage covers it.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    [System.Serializable]
    public class FreedomControlChoice : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int opinionChangedAgentsPerSide = 2;
        [SerializeField] private int minimumHighConscientiousnessValue = 1;
        [SerializeField] private int minimumHighOpennessValue = 1;

        [Header("Effect Values")]
        [SerializeField] private int highInfluenceCost = 50;
        [SerializeField] private int opinionChange = 20;
        [SerializeField] private int minorOpinionChange = 10;

        public override EventId Id => EventId.FreedomControlChoice;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.CurrentAct < Acts.ActId.Two) return false;
            var agentsWithHighOpenness = new List<Models.Agents.Agent>(environment.Agents
                .Where(agent => agent.BasicTraits.OpennessToExperience.Value >= minimumHighOpennessValue));
            if (agentsWithHighOpenness.Count < opinionChangedAgentsPerSide) return false;
            // Agents already in the openness pool are excluded, so an agent high on both traits
            // counts only on the Freedom side and the two sides cannot share an agent.
            var agentsWithHighConscientiousness = new List<Models.Agents.Agent>(environment.Agents
                .Where(agent => !agentsWithHighOpenness.Contains(agent))
                .Where(agent => agent.BasicTraits.Conscientiousness.Value >= minimumHighConscientiousnessValue));
            if (agentsWithHighConscientiousness.Count < opinionChangedAgentsPerSide) return false;
            if (environment.Agents.Count() < opinionChangedAgentsPerSide * 2) return false;
            // Openness picks come first (indices 0 and 1) and conscientiousness picks second
            // (indices 2 and 3); the option handlers depend on this order.
            context.Agents = agentsWithHighOpenness
                .TakeRandom(opinionChangedAgentsPerSide)
                .Concat(agentsWithHighConscientiousness.TakeRandom(opinionChangedAgentsPerSide)).ToList();
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two, EventOption.Three };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // With defaults, agents 0 and 1 gain 20 Freedom and agent 1 also loses 10 Control.
            // Agents 2 and 3 gain 10 Control, and agent 3 loses 10 Freedom.
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.Freedom, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Freedom, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Control, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.Control, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Control, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Freedom, -minorOpinionChange);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Mirror of option one: the Control side gets the full 20 and the Freedom side only 10
            // each. Agents 1 and 3 again take the 10-point loss toward the opposite faction.
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.Control, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Control, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.Freedom, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.Freedom, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Freedom, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.Control, -minorOpinionChange);
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, highInfluenceCost);
        }
        
        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Option three is offered only when the center storage holds at least 50 Influence,
            // the amount OptionThreeSelect removes.
            return environment.GetAmountInStorage(ResourceType.Influence, Quadrants.QuadrantId.Center) >= highInfluenceCost;
        }
    }
}
