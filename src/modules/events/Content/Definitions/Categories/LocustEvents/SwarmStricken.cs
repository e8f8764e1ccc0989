/*
 * Defines a two-option locust event centred on an agent whose agreeableness is at least
 * minimumAgreeableness. ConditionsFulfilled checks the locust perk, the stage, the agent count and
 * that at least one such agent exists. It then stores the chosen agent in both the event chain
 * context and the message context. Option one gives that agent a discontent perk and lowers
 * tolerance by toleranceDecrease.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class SwarmStricken : WeightedEventDefinition
    {
        public override EventId Id => EventId.SwarmStricken;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.SwarmStricken;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 3;
        [SerializeField] private int minimumDisasterStage = 2;
        [SerializeField] private int minimumAgreeableness = 3;

        [SerializeField, Header("Options")]
        private int toleranceDecrease = 1;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The agent is drawn before the checks and used only when they all pass.
            var agreeableAgent = environment.Agents
                .Where(agent => agent.BasicTraits.Agreeableness.Value >= minimumAgreeableness)
                .TakeRandomOne();
            
            if (!environment.PerkIsActive(PerkType.LocustDisaster)
                || environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage 
                || environment.Agents.Count() < minimumAgents
                || environment.Agents.Count(agent => agent.BasicTraits.Agreeableness.Value >= minimumAgreeableness) < 1)
            {
                return false;
            }

            eventChainContext.Agent = agreeableAgent;
            // The same agent goes into both contexts, and option one reads it from the event chain
            // context.
            context.Agent = eventChainContext.Agent;

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.IncreasedDiscontent, eventChainContext.Agent);
            effects.DecreaseTolerance(toleranceDecrease);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            
        }
    }
}
