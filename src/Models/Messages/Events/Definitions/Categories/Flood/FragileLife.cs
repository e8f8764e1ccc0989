/*
 * Defines a flood event that is offered only while the flood disaster perk is active, when
 * FearOfTheWet was shown with option two (checked with minTimeSincePreviousEvent as the tick
 * argument), and when there are more agents than amountOfAgents. A passing check also stores a
 * random pick of amountOfAgents agents in the context. The single option then gives each stored
 * agent the RisingFever perk, so it relies on ConditionsFulfilled having filled context.Agents
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class FragileLife : WeightedEventDefinition
    {
        [Header("Disappearing Agents")]
        [SerializeField]
        private int amountOfAgents = 5;

        [Header("Ticks since last event")]
        [SerializeField]
        private int minTimeSincePreviousEvent = 960;


        public override EventId Id => EventId.FragileLife;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.FearOfTheWet;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One};

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            if (!environment.EventWasShown(EventId.FearOfTheWet, EventOption.Two, minTimeSincePreviousEvent))
                return false;

            // More agents than amountOfAgents are required, not just as many: with 5 agents and
            // the default of 5 the event is skipped, so at least one agent is always left out of
            // the pick.
            if (environment.Agents.Count() <= amountOfAgents)
                return false;

            context.Agents = environment.Agents.TakeRandom(amountOfAgents);
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            var affectedAgents = context.Agents.ToArray();
            effects.AddPerk(PerkType.RisingFever, affectedAgents);
        }
    }
}
