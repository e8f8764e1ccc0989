/*
 * Defines an opinion-spawn event that sets one highly conscientious agent against less
 * conscientious ones over the Control faction. ConditionsFulfilled decides eligibility and, on
 * success, stores the chosen agents in the message context. The option handlers then read those
 * agents, so ConditionsFulfilled must run first. Option one shifts Control opinions and adds a
 * perk, while option two spends Influence and is offered only when the center storage can pay.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    [System.Serializable]
    public class ControlCost : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumTicks = 2400;
        [SerializeField] private int minimumAgents = 3;
        [SerializeField] private int highConscientiousnessValue = 2;
        [SerializeField] private int minimumAgentsWithHighConscientiousness = 2;
        /// <summary>
        /// Stability must be at or below this value, so with the default of -1 a stability of 0
        /// already fails.
        /// </summary>
        [SerializeField] private int maximumStabilityRequirement = -1;
        
        [Header("Effect Values")]
        [SerializeField] private int influenceCost = 10;
        [SerializeField] private int opinionChange = 10;
        [SerializeField] private int opinionDecrease = -5;
        
        public override EventId Id => EventId.ControlCost;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OpinionSpawn;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            var agentsWithHighConscientiousness = environment.Agents
                .Where(agent => agent.BasicTraits.Conscientiousness.Value >= highConscientiousnessValue)
                .ToList();
            // With defaults all four must hold: at least 2400 ticks, at least two agents with
            // Conscientiousness 2 or more, stability at most -1, and at least 3 + 2 = 5 agents in
            // total.
            if (environment.TimeInTicks >= minimumTicks &&
                agentsWithHighConscientiousness.Count >= minimumAgentsWithHighConscientiousness &&
                environment.TribeStability <= maximumStabilityRequirement &&
                environment.Agents.Count() >= minimumAgents + minimumAgentsWithHighConscientiousness)
            {
                context.Agent = agentsWithHighConscientiousness.TakeRandomOne();
                // The pestered pair comes from agents with Conscientiousness below the literal 2.
                // With the default threshold they cannot include the agent chosen above, and this
                // set is what option one penalises.
                context.Agents = environment.Agents
                    .Where(agent => agent.BasicTraits.Conscientiousness.Value < 2)
                    .TakeRandom(2)
                    .ToList();
                return true;
            }
            return false;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.ChangeFactionOpinion(context.Agent, FactionType.Control, opinionChange);
            effects.AddPerk(PerkType.FeelingPestered, context.Agents.ToArray());
            // opinionDecrease is already negative, so adding it lowers each pestered agent's
            // Control opinion by 5 while the chosen agent gains 10.
            foreach (var agent in context.Agents)
            {
                effects.ChangeFactionOpinion(agent, FactionType.Control, opinionDecrease);
            }
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // With the default cost, option two is offered only when the center storage holds at
            // least 10 Influence, the amount OptionTwoSelect removes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }
    }
}
