/*
 * Defines a schism event that first picks a random green faith agent, so it can only fire while at
 * least one such agent exists. ConditionsFulfilled stores that agent in the message context, and
 * OptionOneSelect later reads context.Agent to make the same agent disappear, so the condition
 * check has to run before option one is applied. Option two instead penalises yellow spiritual
 * need and stability. Option three buys out of both with influence, checked and charged through
 * the same influenceCost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using RALVALOR.Core.Models.InnerConflict;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen
{
    [System.Serializable]
    public class YgPainFromPassion : InnerConflictEventDefinition, IConflictScoringEvent
    {
        override public EventId Id => EventId.YgPainFromPassion;
        override public EventChainId EventChainId => EventChainId.YgPainFromPassion;

        [Header("Option 1")]

        [SerializeField] private int yellowFaithScoreGain = 1;
        [SerializeField] private int greenFaithSocialNeedDecrease = 1;

        [Header("Option 2")]

        [SerializeField] private int greenFaithScoreGain = 1;
        [SerializeField] private int yellowFaithSpiritualNeedDecrease = 1;
        /// <summary>
        /// Option two lowers stability, whereas the other schism events lower tolerance.
        /// </summary>
        [SerializeField] private int option2StabilityDecrease = 1;

        [Header("Option 3")]

        [SerializeField] private int influenceCost = 50;

        /// <summary>
        /// All three options are listed, but option three is still gated by
        /// OptionThreeConditionsMet.
        /// </summary>
        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };

        override public bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Materialised into a list so the empty check and the random pick see the same set of
            // agents.
            List<Agent> validAgents = environment.Agents
            .Where(agent => 
            agent.Factions.IsInFaction(FactionType.GreenFaith)).ToList();
            // With no green faith agent the event cannot fire, and the context is left untouched.
            if (validAgents.Count == 0)
            {
                return false;
            }
            // Storing the pick in the context lets the option methods act on the agent chosen
            // here.
            context.Agent = validAgents.TakeRandomOne();
            return true;
        }

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.YellowFaith, yellowFaithScoreGain);
            // Removes the agent chosen in ConditionsFulfilled; with no prior condition check,
            // context.Agent would not have been set by this class.
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
            // The social need loss hits the remaining green faith agents, on top of the one who
            // vanished.
            effects.DecreaseNeedOfAllAgentsInFaction(NeedType.Social, FactionType.GreenFaith, greenFaithSocialNeedDecrease);
        }

        override public void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.GreenFaith, greenFaithScoreGain);
            effects.DecreaseNeedOfAllAgentsInFaction(NeedType.Spiritual, FactionType.YellowFaith, yellowFaithSpiritualNeedDecrease);
            // Stability loss replaces the agent removal of option one as the cost of crediting
            // green faith.
            effects.DecreaseStability(option2StabilityDecrease);
        }

        override public void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // No score is awarded and no agent is removed, so the chosen agent stays in place.
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        override public bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Inclusive check: 50 influence in the center quadrant passes at the default cost, and
            // 49 fails.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
