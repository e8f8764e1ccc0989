/*
 * Defines a single-option event in the SwarmStricken chain that, during the locust disaster, makes
 * the chain's agent disappear. ConditionsFulfilled requires the LocustDisaster perk, an earlier
 * SwarmStricken event shown with option Two (checked with ticksSinceLastEvent), a high enough
 * locust stage and enough agents, and copies the chain's agent into the message context.
 * OptionOneSelect then removes that same agent. It is exclusive with HiveDefender: each of the two
 * fails once the other has been shown.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class CallOfTheHive : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;
        /// <summary>
        /// Compared with &lt;, so the event needs locust disaster stage 2 or higher with the
        /// default.
        /// </summary>
        [SerializeField] private int minimumDisasterStage = 2;
        [SerializeField] private int ticksSinceLastEvent = 1440;

        public override EventId Id => EventId.CallOfTheHive;
        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.SwarmStricken;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Any single failing clause rejects the event; the HiveDefender clause keeps both
            // branches of the SwarmStricken chain from firing, and the IsDisappeared clause keeps
            // an agent who is already gone from being targeted again.
            if (!environment.PerkIsActive(PerkType.LocustDisaster) ||
                !environment.EventWasShown(EventId.SwarmStricken, EventOption.Two, ticksSinceLastEvent) ||
                environment.EventWasShown(EventId.HiveDefender) ||
                environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage ||
                environment.Agents.Count() < minimumAgents ||
                eventChainContext.Agent.IsDisappeared)
            {
                return false;
            }

            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.LetAgentDisappear(eventChainContext.Agent, DisappearingReason.Default);
        }
    }
}
