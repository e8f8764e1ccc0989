/*
 * Offers a two-option event in the GBlessedByTheRain chain in which one random agent disappears,
 * whichever option is picked. ConditionsFulfilled picks that agent and stores it in context.Agent.
 * Both option methods read it back, so the condition check must run before either of them. Option
 * one also removes GreaterToads perks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class GLostInTheGreen : WeightedEventDefinition
    {
        /// <summary>
        /// Inspector-tunable, so serialized data replaces this default. The check below is strict,
        /// so the default of 2 requires at least 3 agents.
        /// </summary>
        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 2;

        public override EventId Id => EventId.GLostInTheGreen;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.GBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Requires GBlessedByTheRain option one to be recorded for the 480 argument and more
            // than minimumAgents agents. With the default, 3 agents pass and 2 fail.
            if (!environment.EventWasShown(EventId.GBlessedByTheRain, EventOption.One, 480) ||
                environment.Agents.Count() <= minimumAgents) return false;
            // The strict count check above guarantees a non-empty list to draw from.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Perks are removed before the stored agent disappears. Option two below does only the
            // disappearance.
            effects.RemoveAllPerks(PerkType.GreaterToads);
            effects.LetAgentDisappear(context.Agent);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.LetAgentDisappear(context.Agent);
        }
    }
}
