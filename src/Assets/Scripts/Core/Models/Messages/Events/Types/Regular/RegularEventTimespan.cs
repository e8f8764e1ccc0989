/*
 * A window of TicksPerEventTimespan rounds, starting at the creation round, with the set of
 * absolute rounds on which regular events fire. A new window draws EventsPerTimespan random
 * offsets with a minimum spacing, shifts them by the creation round, then spreads them apart and
 * pulls late ones back inside the window. A window restored from a DTO keeps its saved schedule
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventTimespan {
        private ISet<int> _eventSchedule;
        private readonly int _tickCreated;
        private readonly IEventsBalancing _balancing;

        /// <summary>
        /// Integer division: 100 ticks for 3 events gives 33.
        /// </summary>
        private int TicksBetweenEvents => _balancing.TicksPerEventTimespan / _balancing.EventsPerTimespan;

        public RegularEventTimespan(IEventsBalancing balancing, int tickCreated) {
            _tickCreated = tickCreated;
            _balancing = balancing;

            // Throws before any drawing when the average spacing is below the minimum. For
            // example, 100 ticks, 3 events and a minimum of 40 give 33, which is less than 40.
            EnsureScheduleIsPossible();

            CreateInitialSchedule();
            DistributeScheduledEvents();
        }

        public RegularEventTimespan(IEventsBalancing balancing, RegularEventTimespanDto dto) {
            _balancing = balancing;
            _tickCreated = dto.TickCreated;
            _eventSchedule = dto.ScheduledEvents.ToHashSet();
        }

        public bool ShouldShow(Tick tick) {
            // The schedule holds absolute rounds, so it is compared directly with the tick's
            // round.
            return _eventSchedule.Contains(tick.Round);
        }

        public bool ShouldCreateNewTimespan(Tick tick) {
            // Strictly greater: with creation round 50 and a length of 100, round 150 still
            // belongs to this window, and round 151 starts a new one.
            return tick.Round > _tickCreated + _balancing.TicksPerEventTimespan;
        }

        public RegularEventTimespanDto ToDto() {
            return new RegularEventTimespanDto(_eventSchedule.ToList(), _tickCreated);
        }
        
        private void CreateInitialSchedule() {
            _eventSchedule = Random.UniqueRandomRangeWithMinDifference(
                    1,
                    _balancing.TicksPerEventTimespan,
                    _balancing.EventsPerTimespan,
                    _balancing.MinTicksBetweenEvents
                )
                .Select(tick => tick + _tickCreated)
                .ToHashSet();
        }

        /// <summary>
        /// Two passes over the sorted ticks. The forward pass pushes each tick to at least the
        /// minimum after its predecessor. The backward pass moves any tick past the window's end,
        /// together with its predecessor, back by the overshoot. Example with creation round 0,
        /// length 100 and minimum 10: [80, 92, 98] becomes [80, 92, 102] after the forward pass,
        /// then [80, 90, 100] after the backward pass.
        /// </summary>
        private void DistributeScheduledEvents() {
            var scheduleSorted = _eventSchedule.ToList();
            scheduleSorted.Sort();

            for (int i = 1; i < scheduleSorted.Count; i++) {
                int previousTick = scheduleSorted[i - 1];
                int currentTick = scheduleSorted[i];

                if (currentTick - previousTick < _balancing.MinTicksBetweenEvents) {
                    currentTick = previousTick + _balancing.MinTicksBetweenEvents;
                    scheduleSorted[i] = currentTick;
                }
            }

            for (int i = scheduleSorted.Count - 1; i >= 1; i--) {
                if (scheduleSorted[i] > _balancing.TicksPerEventTimespan + _tickCreated) {
                    int overlap = scheduleSorted[i] - (_balancing.TicksPerEventTimespan + _tickCreated);
                    scheduleSorted[i - 1] -= overlap;
                    scheduleSorted[i] -= overlap;
                }
            }

            // Rebuilding a set merges any ticks that the shifts made equal.
            _eventSchedule = new HashSet<int>(scheduleSorted);
        }

        private void EnsureScheduleIsPossible() {
            if (TicksBetweenEvents < _balancing.MinTicksBetweenEvents) {
                throw new Exception("The balancing for regular events are not possible. Either increase length of timespan, decrease number of events, or lower minimum ticks between events.");
            }
        }
    }
}
