/*
 * Starts the MysteriousWanderer chain in the center quadrant once more than timeInTicksCondition
 * ticks have passed and at least one agent exists. Accepting schedules both NotEnoughStone and
 * EnoughStone after returnTimeInTicks, leaving their stone checks to decide the outcome, while
 * declining schedules nothing. It rejects once LurkingHunger has been shown, mirroring
 * LurkingHunger's own check, so after one chain starts the other can no longer start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MysteriousWanderer
{
    [Serializable]
    public class WandererArrives : WeightedEventDefinition
    {
        [SerializeField] private int timeInTicksCondition = 2880;
        [SerializeField] private int returnTimeInTicks = 1440;
        
        public override EventId Id => EventId.WandererArrives;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.MysteriousWanderer;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The tick check is strict, so at exactly 2880 ticks the event is still rejected.
            if (environment.TimeInTicks <= timeInTicksCondition || !environment.Agents.Any() ||
                environment.EventWasShown(EventId.LurkingHunger))
            {
                return false;
            }
            
            eventChainContext.Quadrant = QuadrantId.Center;
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Both events are scheduled with the same delay; NotEnoughStone passes only when less
            // than 50 stone is stored.
            effects.ScheduleEvent(EventId.NotEnoughStone, returnTimeInTicks);
            effects.ScheduleEvent(EventId.EnoughStone, returnTimeInTicks);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}
