/*
 * Rewards a sacrifice after the eclipse has passed. The event qualifies only when all of these
 * hold: the eclipse perk is gone, option three of OfferingsToHorrors or HungerStillLingers was
 * picked, WastedSacrifice was never shown, the game is in act two or later, and at least one agent
 * exists. Its single option grants the eclipse gratitude perk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Eclipse
{
    [Serializable]
    public class FeastAndSatisfaction : WeightedEventDefinition
    {
        public override EventId Id => EventId.FeastAndSatisfaction;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.OfferingsToHorrors;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment, 
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // All five checks must hold. OfferingsToHorrors schedules both this event and
            // WastedSacrifice after its sacrifice option, so once WastedSacrifice has been shown
            // this check rejects the feast.
            if (environment.PerkIsActive(PerkType.EclipseDisaster) is false
                && (environment.EventWasShown(EventId.OfferingsToHorrors, EventOption.Three)
                    || environment.EventWasShown(EventId.HungerStillLingers, EventOption.Three))
                && environment.EventWasShown(EventId.WastedSacrifice) is false
                && environment.CurrentAct >= Acts.ActId.Two
                && environment.Agents.Any())
            {
                return true;
            }

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.EclipseGratitudePerk);
        }
    }
}
