/*
 * Offers a two-option event in the YBlessedByTheRain chain. ConditionsFulfilled checks flood
 * state, chain history, buildings and agent count, and writes nothing to the context. Option one
 * grants GreaterMushrooms, which YFadedYellowGlory's option removes later. Option two changes
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class YBlessedByTheRain : WeightedEventDefinition
    {
        /// <summary>
        /// Inspector-tunable. The inclusive check below lets exactly 2 agents pass with this
        /// default.
        /// </summary>
        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 2;

        public override EventId Id => EventId.YBlessedByTheRain;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.YBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };


        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // All five conditions must hold: an active FloodDisaster perk, and no record of
            // GBlessedByTheRain at all (this overload takes no option or argument). The event also
            // needs at least one Yellow Medicine Farm, one Spirit Lodge, and minimumAgents agents.
            // For example, a flood with both buildings and 2 agents passes, while the same state
            // after GBlessedByTheRain was shown fails.
            if (!environment.PerkIsActive(PerkType.FloodDisaster) ||
                environment.EventWasShown(EventId.GBlessedByTheRain) ||
                environment.GetNumberOfBuildings(BuildingType.YellowMedicineFarm) < 1 ||
                environment.GetNumberOfBuildings(BuildingType.SpiritLodge) < 1 ||
                environment.Agents.Count() < minimumAgents)
            {
                return false;
            }

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The perk outlasts this event until YFadedYellowGlory removes it.
            effects.AddPerk(PerkType.GreaterMushrooms);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}
