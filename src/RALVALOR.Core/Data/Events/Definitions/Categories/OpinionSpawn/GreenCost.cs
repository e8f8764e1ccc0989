/*
 * Defines an opinion-spawn event about an agent who attended a Green-medicine ritual and, under
 * the default thresholds, is open and low in conscientiousness. ConditionsFulfilled filters such
 * agents and puts one into the context. Option one then pushes that agent toward Green faith and
 * away from Yellow and adds a perk. Option two spends Influence instead and is offered only when
 * the center storage can pay.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    [System.Serializable]
    public class GreenCost : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumTicks = 2400;
        [SerializeField] private int minimumAgents = 3;
        [SerializeField] private int minimumOpenness = 1;
        [SerializeField] private int maximumConscientiousness = -1;
        
        [Header("Effect Values")]
        [SerializeField] private int influenceCost = 10;
        [SerializeField] private int opinionChange = 30;

        public override EventId Id => EventId.GreenCost;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // All three filters must hold. With defaults that means Openness at least 1,
            // Conscientiousness at most -1, and attendance at a ritual with Green medicine, so an
            // agent with Conscientiousness 0 is excluded.
            var fittingAgents = environment.Agents
                .Where(agent => agent.BasicTraits.OpennessToExperience.Value >= minimumOpenness)
                .Where(agent => agent.BasicTraits.Conscientiousness.Value <= maximumConscientiousness)
                .Where(agent => environment.AgentHasAttendedRitualWithMedicineType(agent, MedicineType.Green))
                .ToList();
            // The population check counts every agent, not only fitting ones, so one fitting agent
            // among three in total is enough.
            if (environment.TimeInTicks >= minimumTicks &&
                fittingAgents.Any() &&
                environment.Agents.Count() >= minimumAgents)
            {
                context.Agent = fittingAgents.TakeRandomOne();
                return true;
            }
            return false;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The same amount is added to Green and removed from Yellow, so with the default 30
            // the agent's gap between the two faiths widens by 60.
            effects.ChangeFactionOpinion(context.Agent, FactionType.GreenFaith, opinionChange);
            effects.ChangeFactionOpinion(context.Agent, FactionType.YellowFaith, -opinionChange);
            effects.AddPerk(PerkType.DisorderlyMind, context.Agent);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Option two is offered only when the center storage holds at least 10 Influence, the
            // amount OptionTwoSelect removes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }
    }
}
