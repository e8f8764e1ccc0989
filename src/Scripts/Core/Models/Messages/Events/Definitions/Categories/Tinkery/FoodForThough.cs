/*
 * Defines a weighted event that starts the Tinkery green-medicine chain when enough agents are
 * assigned to a tinkery. On success it fixes the chain's quadrant to that of one randomly picked
 * tinker. Option one schedules both DisappointedTinkers and TinkersDelight for the same later
 * tick. Option two only adds a HighDiscontent perk for the Tinkery building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Tinkery
{
    [Serializable]
    public class FoodForThough : WeightedEventDefinition
    {
        public override EventId Id => EventId.FoodForThought;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.Tinkery_GreenMedicine;

        [Header("Conditions")]
        [SerializeField] private int numberOfTinkersCondition = 1;
        
        [Header("Options")] 
        [SerializeField] private int ticksToFollowUpEvent = 24 * 100;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            var tinkers = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.Tinkery)).ToArray();
            if (tinkers.Length < numberOfTinkersCondition)
            {
                return false;
            }
            // Stores the quadrant that DisappointedTinkers later uses to check green medicine
            // stock.
            eventChainContext.Quadrant = tinkers.TakeRandomOne().QuadrantId;
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Both follow-ups share one delay. DisappointedTinkers rejects itself once option one
            // of TinkersDelight has been shown.
            effects.ScheduleEvent(EventId.DisappointedTinkers, ticksToFollowUpEvent);
            effects.ScheduleEvent(EventId.TinkersDelight, ticksToFollowUpEvent);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(Perks.Definitions.PerkType.HighDiscontent, BuildingType.Tinkery);
        }
    }
}
