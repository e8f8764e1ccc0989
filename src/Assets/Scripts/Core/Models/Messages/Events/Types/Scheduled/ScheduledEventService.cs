/*
 * Keeps a map from absolute round to the events to show on that round, and raises OnTriggered for
 * each one when that round ticks. Scheduling for the current round fires the event at once instead
 * of storing it. Fired entries stay in the map, so Tick and Save still see them later. Save writes
 * one DTO per round, keyed by the round, after clearing the repository, and Load reads them back
 * into the map.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled {
    public class ScheduledEventService : IScheduledEventService, IPersistenceService {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(ScheduledEventService));
        private readonly ITickService _tickService;
        private readonly IScheduledEventsRepository _scheduledEventsRepository;

        private readonly IDictionary<int, IList<EventId>>
            _eventSchedule = new Dictionary<int, IList<EventId>>();

        public event ScheduledEventTriggeredHandler? OnTriggered;

        [Inject]
        public ScheduledEventService(
            ITickService tickService,
            IScheduledEventsRepository scheduledEventsRepository
        ) {
            _tickService = tickService;
            _scheduledEventsRepository = scheduledEventsRepository;
        }

        /// <summary>
        /// Negative offsets are rejected. An offset of 0 resolves to the current round and fires
        /// immediately; at round 40, an offset of 5 stores the event for round 45.
        /// </summary>
        public void ScheduleEventInTicks(EventId eventId, int ticks) {
            if (ticks < 0) {
                throw new ArgumentException($"Ticks must be positive or 0, but was {ticks}");
            }

            int tick = _tickService.Tick.Round + ticks;
            ScheduleEventAtTick(eventId, tick);
        }

        public void ScheduleEventAtTick(EventId eventId, int tickEntry) {
            // Only an exact match with the current round fires at once; any other round, earlier
            // or later, is stored.
            if (tickEntry == _tickService.Tick.Round) {
                ShowEvent(eventId);
                return;
            }

            // Several events may share a round; they fire in the order they were added, and
            // duplicates are kept.
            if (!_eventSchedule.ContainsKey(tickEntry)) {
                _eventSchedule.Add(tickEntry, new List<EventId>());
            }

            _eventSchedule[tickEntry].Add(eventId);
            Logger.LogInfo($"Scheduled event {eventId} at tick {tickEntry}");
        }

        public void Tick(Tick tick) {
            if (_eventSchedule.TryGetValue(tick.Round, out IList<EventId> eventsToTrigger)) {
                eventsToTrigger.ForEach(ShowEvent);
            }
        }

        private void ShowEvent(EventId eventId) {
            Logger.LogInfo($"Triggering scheduled event {eventId}");
            // With no subscriber, the trigger is only logged.
            OnTriggered?.Invoke(eventId);
        }

        public void Save() {
            // Clearing first means rounds no longer in the map do not remain in storage.
            _scheduledEventsRepository.RemoveAll();
            _eventSchedule.ForEach(entry => {
                (int tick, IList<EventId> eventIds) = entry;
                // The round doubles as the DTO key, which Load reads back as dto.Id.
                var dto = new ScheduledEventsDto(tick, eventIds);
                _scheduledEventsRepository.Save(dto);
            });
        }

        public void Load() {
            _scheduledEventsRepository.FindAll().ForEach(dto => {
                int id = dto.Id;
                IList<EventId> events = dto.EventsToShow;

                // Dictionary.Add throws if the round is already in the map, so Load expects an
                // empty schedule.
                _eventSchedule.Add(id, events);
            });
        }
    }
}
