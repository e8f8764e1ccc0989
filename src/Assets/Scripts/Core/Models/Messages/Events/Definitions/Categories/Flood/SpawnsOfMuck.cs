/*
 * Offers a two-option event on its own chain, gated on an active FloodDisaster perk and a Hunters
 * Hall assignment. ConditionsFulfilled stores a random Hunters Hall agent in context.Agent. Option
 * one grants a Mudfish perk plus 50 food, and option two changes nothing. Through
 * IHasDisasterEndCallback, tied to the Flood disaster type, OnDisasterEnd removes Mudfish perks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class SpawnsOfMuck : WeightedEventDefinition, IHasDisasterEndCallback
    {
        public override EventId Id => EventId.SpawnsOfMuck;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.SpawnsOfMuck;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The Any check must pass before the filtered draw below can run.
            if (!environment.PerkIsActive(PerkType.FloodDisaster) ||
                !environment.Agents.Any(a => a.IsAssignedTo(BuildingType.HuntersHall)))
            {
                return false;
            }

            // Filters with the same predicate as the Any check above, so the sequence handed to
            // TakeRandomOne holds at least one agent.
            context.Agent = environment.Agents.Where(a => a.IsAssignedTo(BuildingType.HuntersHall)).TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Only the perk is removed again by OnDisasterEnd. The 50 food added here stays in
            // storage.
            effects.AddPerk(PerkType.Mudfish);
            effects.AddAmountToStorage(ResourceType.Food, 50);
        }

        /// <summary>
        /// Declining leaves the game state unchanged.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }

        public DisasterType DisasterType => DisasterType.Flood;

        /// <summary>
        /// Removes Mudfish perks by type through RemoveAllPerks, including any that option one
        /// granted.
        /// </summary>
        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.Mudfish);
        }
    }
}
