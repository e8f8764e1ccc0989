/*
 * Starts the LurkingHunger chain in the center quadrant once minimumTicks have passed and enough
 * agents exist. Accepting schedules both food outcome events, and declining does nothing. It
 * rejects once WandererArrives has been shown, and WandererArrives in turn rejects once this event
 * has been shown, so after one of the two chains starts the other can no longer start.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents
{
    [Serializable]
    public class LurkingHunger : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumTicks = 2400;
        [SerializeField] private int minimumAgents = 2;
        
        [Header("Options")]
        [SerializeField] private int ticksToNextEvent = 1440;

        public override EventId Id => EventId.LurkingHunger;
        public override EventType Type => EventType.Regular;
        
        public override EventChainId EventChainId => EventChainId.LurkingHunger;
        

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            if (environment.TimeInTicks < minimumTicks || environment.NumberOfAgents < minimumAgents ||
                environment.EventWasShown(EventId.WandererArrives))
            {
                return false;
            }
            
            // Fixes the chain to the center quadrant, the same quadrant whose food storage
            // EnoughFood and NotEnoughFood read.
            eventChainContext.Quadrant = QuadrantId.Center;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Both follow-ups are scheduled with the same delay; their complementary food checks
            // decide which of them passes.
            effects.ScheduleEvent(EventId.EnoughFood, ticksToNextEvent);
            effects.ScheduleEvent(EventId.NotEnoughFood, ticksToNextEvent);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}
