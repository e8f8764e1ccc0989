/*
 * Defines a regular weighted event that becomes eligible once the colony has enough agents,
 * elapsed ticks, and wood and food in the center storage. Options one and two each pay the wood
 * and food thresholds as a cost and grant different perks. Option three changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class TheOrderOfStone : WeightedEventDefinition
    {
        /// <summary>
        /// These thresholds can be tuned in the Inspector and are read by ConditionsFulfilled.
        /// minimumWood and minimumFood are also the exact amounts that options one and two deduct.
        /// </summary>
        [Header("Conditions")]

        [SerializeField]
        private int minimumAgents = 3;

        [SerializeField]
        private int minimumTicks = 1440;

        [SerializeField]
        private int minimumWood = 50;

        [SerializeField]
        private int minimumFood = 100;

        public override EventId Id => EventId.TheOrderOfStone;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.TheOrderOfStone;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // All four checks must pass. With the defaults, 3 agents, tick 1440, 50 wood and 100
            // food in the center storage just qualify, while 49 wood rejects the event.
            return environment.Agents.Count() >= minimumAgents
                   && environment.TimeInTicks >= minimumTicks
                   && environment.GetAmountInStorage(ResourceType.Wood, QuadrantId.Center) >= minimumWood
                   && environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) >= minimumFood;
        }

        public override void OptionOneSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // Because the thresholds double as the price, the amount removed always equals the
            // amount required to be present. Raising minimumWood raises both the requirement and
            // the cost. The check reads the center quadrant, while this call takes no quadrant.
            effects.RemoveAmountFromStorage(ResourceType.Wood, minimumWood);
            effects.RemoveAmountFromStorage(ResourceType.Food, minimumFood);
            effects.AddPerk(PerkType.AdditionalStonePits);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Wood, minimumWood);
            effects.RemoveAmountFromStorage(ResourceType.Food, minimumFood);
            // Option two charges the same cost as option one; only the granted perk differs.
            effects.AddPerk(PerkType.PreservingStone);
        }

        /// <summary>
        /// Declining leaves storage untouched and grants nothing.
        /// </summary>
        public override void OptionThreeSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
        }
    }
}
