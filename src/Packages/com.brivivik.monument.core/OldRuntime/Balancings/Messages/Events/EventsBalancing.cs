/*
 * Holds the event timing settings (ticks per timespan, events per timespan and the minimum tick
 * gap) together with the nested probability settings, and exposes all of them read-only.
 */
using System;
using RALVALOR.Core.Models.Acts;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages.Events
{
    [Serializable]
    public class EventsBalancing : IEventsBalancing
    {
        public EventProbabilityBalancing Probability => probability;

        /// <summary>
        /// Only the three timing ints are set here; probability still gets a new default instance
        /// from its field initializer, which runs before this constructor body.
        /// </summary>
        public EventsBalancing(int ticksPerEventTimespan, int eventsPerTimespan, int minTicksBetweenEvents)
        {
            this.ticksPerEventTimespan = ticksPerEventTimespan;
            this.eventsPerTimespan = eventsPerTimespan;
            this.minTicksBetweenEvents = minTicksBetweenEvents;
        }
        
        /// <summary>
        /// Leaves the three timing ints at 0 until serialized data sets them.
        /// </summary>
        public EventsBalancing()
        {
        }
        
        [Header("Timespan")]
        [SerializeField]
        private int ticksPerEventTimespan;

        [SerializeField]
        private int eventsPerTimespan;

        [SerializeField]
        private int minTicksBetweenEvents;

        [SerializeField]
        private EventProbabilityBalancing probability = new();

        public int TicksPerEventTimespan => ticksPerEventTimespan;
        public int EventsPerTimespan => eventsPerTimespan;
        public int MinTicksBetweenEvents => minTicksBetweenEvents;
    }
}
