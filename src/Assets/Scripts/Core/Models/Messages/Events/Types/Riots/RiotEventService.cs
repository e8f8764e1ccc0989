/*
 * Reacts to the tribe riot value reaching its maximum by asking the event service for a random
 * riot event. Zenject calls Initialize through IInitializable, and the subscription is tied to the
 * scene.
 */
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Riots {
    public class RiotEventService : IInitializable {
        private readonly IEventService _eventService;
        private readonly ITribeRiotService _tribeRiotService;

        [Inject]
        public RiotEventService(IEventService eventService, ITribeRiotService tribeRiotService) {
            _eventService = eventService;
            _tribeRiotService = tribeRiotService;
        }

        public void Initialize() {
            _tribeRiotService.Riot.Value.OnMaximumReachedAsObservable()
                .Subscribe(value => {
                    // The value drops to its minimum only when an event was shown; otherwise it
                    // stays at the maximum.
                    if (_eventService.ShowRandomRiotEvent()) {
                        value.SetValueToMin(false);
                    }
                })
                .AddToScene();
        }
    }
}
