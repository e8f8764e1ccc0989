/*
 * Defines an opinion-spawn event over Green and Yellow faith that can fire only from act two
 * onward and only after a ritual check on the center passes. It sets two open,
 * low-conscientiousness agents against two neurotic, conscientious ones. ConditionsFulfilled
 * builds the two candidate pools and writes four picked agents into the context in a fixed order,
 * which the option handlers index directly. Options one and two each favour one side while
 * softening the other, and option three spends Influence and is offered only when the center
 * storage covers it.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn
{
    [System.Serializable]
    public class GreenYellowChoice : WeightedEventDefinition
    {
        /// <summary>
        /// These three fields sit above the Conditions header, so Unity shows them without that
        /// header in the inspector.
        /// </summary>
        [SerializeField] private int minimumNeuroticism = 0;
        [SerializeField] private int minimumOpenness = 0;
        [SerializeField] private int conscientiousnessThreshold = 0;
        [Header("Conditions")]
        [SerializeField] private int opinionChangedAgentsPerSide = 2;
        [SerializeField] private int maxTicksSinceRitual = 4800;
        
        [Header("Effect Values")]
        [SerializeField] private int highInfluenceCost = 50;
        [SerializeField] private int opinionChange = 20;
        [SerializeField] private int minorOpinionChange = 10;

        public override EventId Id => EventId.GreenYellowChoice;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OpinionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.CurrentAct < Acts.ActId.Two) return false;
            // Conscientiousness must be strictly above the threshold here and strictly below it in
            // the second pool. With the default 0, an agent with Conscientiousness exactly 0 joins
            // neither side.
            var agentsWithHighNHighC = new List<Models.Agents.Agent>(environment.Agents
                .Where(agent => agent.BasicTraits.Neuroticism.Value >= minimumNeuroticism)
                .Where(agent => agent.BasicTraits.Conscientiousness.Value > conscientiousnessThreshold));
            if (agentsWithHighNHighC.Count < opinionChangedAgentsPerSide) return false;
            var agentsWithHighOHighN = new List<Models.Agents.Agent>(environment.Agents
                .Where(agent => !agentsWithHighNHighC.Contains(agent))
                .Where(agent => agent.BasicTraits.OpennessToExperience.Value >= minimumOpenness)
                .Where(agent => agent.BasicTraits.Conscientiousness.Value < conscientiousnessThreshold));
            if (agentsWithHighOHighN.Count < opinionChangedAgentsPerSide) return false;
            // RitualWasPerformed is asked about 4800 and the Center quadrant. If it returns false,
            // the event cannot fire whatever the agent pools hold.
            if (!environment.RitualWasPerformed(maxTicksSinceRitual, QuadrantId.Center)) return false;
            if (environment.Agents.Count() < opinionChangedAgentsPerSide * 2) return false;
            // Open, low-conscientiousness picks come first (indices 0 and 1) and neurotic,
            // conscientious picks second (indices 2 and 3). Both option handlers index these
            // positions and assume two agents per side.
            context.Agents = agentsWithHighOHighN
                .TakeRandom(opinionChangedAgentsPerSide)
                .Concat(agentsWithHighNHighC.TakeRandom(opinionChangedAgentsPerSide)).ToList();
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two, EventOption.Three };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // With defaults, agents 0 and 1 gain 20 Green and agent 1 loses 10 Yellow. Agents 2
            // and 3 gain 10 Yellow, and agent 3 loses 10 Green.
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.GreenFaith, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.GreenFaith, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.YellowFaith, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.YellowFaith, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.YellowFaith, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.GreenFaith, -minorOpinionChange);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Mirror of option one: agents 2 and 3 get the full 20 Yellow and agents 0 and 1 only
            // 10 Green. Agents 1 and 3 again take the 10-point loss toward the opposite faith.
            effects.ChangeFactionOpinion(context.Agents[2], FactionType.YellowFaith, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.YellowFaith, opinionChange);
            effects.ChangeFactionOpinion(context.Agents[3], FactionType.GreenFaith, -minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[0], FactionType.GreenFaith, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.GreenFaith, minorOpinionChange);
            effects.ChangeFactionOpinion(context.Agents[1], FactionType.YellowFaith, -minorOpinionChange);
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, highInfluenceCost);
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Option three is offered only when the center storage holds at least 50 Influence,
            // the amount OptionThreeSelect removes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= highInfluenceCost;
        }
    }
}
