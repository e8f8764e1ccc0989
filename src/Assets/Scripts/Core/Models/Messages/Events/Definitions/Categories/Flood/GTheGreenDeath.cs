/*
 * Offers a two-option event in the GBlessedByTheRain chain in which a group of random agents
 * disappears. ConditionsFulfilled first makes sure enough agents would be left over, then draws
 * the group into context.Agents. Both option methods iterate that list, so they depend on the
 * condition check having run first. Option one also removes GreaterToads perks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class GTheGreenDeath : WeightedEventDefinition
    {
        /// <summary>
        /// How many agents ConditionsFulfilled asks TakeRandom for.
        /// </summary>
        [Header("Disappearing Agents")] [SerializeField]
        private int amountOfAgentsToDisappear = 3;

        /// <summary>
        /// Agents that must remain beyond the drawn group. It is added to the count above to form
        /// the threshold.
        /// </summary>
        [Header("Non-Disappearing Agents")] [SerializeField]
        private int minimumAgents = 2;

        public override EventId Id => EventId.GTheGreenDeath;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.GBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // With the defaults of 3 and 2, the event needs at least 5 agents. So 4 agents fail,
            // while 5 leave 2 over once 3 are requested. It also requires GHorrorsInGreen option
            // two to be recorded for the 960 argument.
            if (!environment.EventWasShown(EventId.GHorrorsInGreen, EventOption.Two, 960) ||
                environment.Agents.Count() < amountOfAgentsToDisappear + minimumAgents)
            {
                return false;
            }

            // The threshold above guarantees the pool holds at least as many agents as requested.
            context.Agents = environment.Agents.TakeRandom(amountOfAgentsToDisappear);
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Perks go first, then every agent in the stored group is passed to LetAgentDisappear.
            effects.RemoveAllPerks(PerkType.GreaterToads);
            context.Agents.ForEach(agent => effects.LetAgentDisappear(agent));
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            context.Agents.ForEach(agent => effects.LetAgentDisappear(agent));
        }
    }
}
