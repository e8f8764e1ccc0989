/*
 * Offers the colony a choice during an active eclipse: pay influence, pay food, or sacrifice an
 * agent. ConditionsFulfilled picks the agent at random and stores it in both the message context
 * and the event chain context. It must therefore run before option three, which reads
 * context.Agent. The sacrifice option also schedules WastedSacrifice and FeastAndSatisfaction, and
 * their own conditions decide how the chain continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Eclipse
{
    [Serializable]
    public class OfferingsToHorrors : WeightedEventDefinition
    {
        [Header("Food To Remove")] [SerializeField]
        private int foodToRemove = 50;

        [Header("Influence To Remove")] [SerializeField]
        private int influenceToRemove = 25;

        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 5;

        /// <summary>
        /// Tick count passed together with the EclipseDisaster id to EventWasShown in
        /// ConditionsFulfilled.
        /// </summary>
        [SerializeField] private int ticksSinceEclipseEvent = 480;

        /// <summary>
        /// Delay in ticks used for both follow-up events that option three schedules, so the two
        /// come due together.
        /// </summary>
        [Header("options")] [SerializeField] private int ticksToNextEvent = 960;

        public override EventId Id => EventId.OfferingsToHorrors;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OfferingsToHorrors;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Any failing check rejects the event before an agent is chosen, which leaves both
            // contexts untouched. With the default minimum of 5, a colony of 4 agents never
            // qualifies.
            if (environment.PerkIsActive(PerkType.EclipseDisaster) is false
                || environment.EventWasShown(EventId.EclipseDisaster, ticksSinceEclipseEvent) is false
                || environment.Agents.Count() < minimumAgents)
            {
                return false;
            }

            context.Agent = environment.Agents.TakeRandomOne();
            // Copies the chosen agent into the chain context so that later events in the
            // OfferingsToHorrors chain can refer to the same agent.
            eventChainContext.Agent = context.Agent;
            return true;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceToRemove);
        }

        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Compares the Center quadrant's influence with the cost. With the default of 25, a
            // stock of exactly 25 enables the option and 24 disables it.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceToRemove;
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Food, foodToRemove);
        }

        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Food uses the same rule: with the default of 50, option two needs at least 50 food
            // in the Center quadrant.
            return environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) >= foodToRemove;
        }

        public override void OptionThreeSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
            effects.ScheduleEvent(EventId.WastedSacrifice, ticksToNextEvent);
            effects.ScheduleEvent(EventId.FeastAndSatisfaction, ticksToNextEvent);
        }
    }
}
