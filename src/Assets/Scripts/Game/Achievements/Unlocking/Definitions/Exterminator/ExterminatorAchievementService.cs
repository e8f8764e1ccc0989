/*
 * Unlocks Exterminator when a locust disaster ends without any hive having been destroyed with the
 * Removed reason since it started. Initialize sets a persisted flag on such a removal; Tick clears
 * the flag on the round a locust disaster starts and checks it on the round one ends.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Exterminator
{
    public class ExterminatorAchievementService : IReactiveUnlockAchievementService, ITickableUnlockAchievementService
    {
        private readonly IDisasterService _disasterService;
        private readonly ILocustHiveService _locustHiveService;
        private readonly StateFunc<ExterminatorStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public ExterminatorAchievementService(IDisasterService disasterService, ILocustHiveService locustHiveService, StateFunc<ExterminatorStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _disasterService = disasterService;
            _locustHiveService = locustHiveService;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            // Item2 of the tuple is the destroy reason; destructions for any other reason leave
            // the flag untouched.
            _locustHiveService.OnAnyHiveDestroyedAsObservable()
                .Where(tuple => tuple.Item2 == LocustHiveDestroyReason.Removed)
                .Subscribe(_ => _stateFunc.Invoke().LocustHiveNotKilled = true)
                .AddToScene();
        }

        public void Tick(Tick tick)
        {
            // The reset runs before the end check, so a removal before the disaster started does
            // not count against it.
            if (_disasterService.DisasterStartsAt(DisasterType.Locust, tick.Round))
            {
                _stateFunc.Invoke().LocustHiveNotKilled = false;
            }
            
            if (_disasterService.DisasterEndsAt(DisasterType.Locust, tick.Round) && !_stateFunc.Invoke().LocustHiveNotKilled)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
