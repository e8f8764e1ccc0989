/*
 * Drives regular events from the game tick. The service holds one RegularEventTimespan, replaces
 * it with a fresh one starting at the current round once the old one has run out, and asks the
 * event service for a random regular event on each scheduled round. Initialize restores the saved
 * timespan or creates one, and it must run before Tick, because the field starts out null. Save
 * and Load move the timespan through the repository as a DTO.
 */
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventService : IRegularEventService {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(RegularEventService));
        private readonly IRegularEventTimespanRepository _repository;
        private readonly IEventService _eventService;
        private readonly IEventsBalancing _balancing;
        private readonly ITickService _tickService;
        private RegularEventTimespan _currentTimespan;

        public RegularEventService(
            IRegularEventTimespanRepository repository,
            IEventService eventService,
            IEventsBalancing balancing,
            ITickService tickService
        ) {
            _repository = repository;
            _eventService = eventService;
            _balancing = balancing;
            _tickService = tickService;
        }

        public void Initialize() {
            // CreateNewTimespan() is evaluated before OrElse is called, so a new random schedule
            // is built even when a saved one is found and used.
            _currentTimespan = _repository.FindOne().Map(dto => new RegularEventTimespan(_balancing, dto))
                .OrElse(CreateNewTimespan());
        }

        public void Tick(Tick tick) {
            // The timespan is replaced before the show check, so the round that starts a new
            // timespan is checked against the new schedule.
            if (_currentTimespan.ShouldCreateNewTimespan(tick)) {
                _currentTimespan = CreateNewTimespan();
            }

            if (_currentTimespan.ShouldShow(tick)) {
                _eventService.ShowRandomRegularEvent();
            }
        }

        public void Save() {
            _repository.Save(_currentTimespan.ToDto());
        }

        public void Load() {
            // Unlike Initialize, Load has no fallback and reads the stored DTO through
            // FindOne().Value directly.
            _currentTimespan = new RegularEventTimespan(_balancing, _repository.FindOne().Value);
        }

        private RegularEventTimespan CreateNewTimespan() {
            return new RegularEventTimespan(_balancing, _tickService.Tick.Round);
        }
    }
}
