/*
 * Unlocks EternalFlame once the fire has stayed lit for the required number of ticks. Initialize
 * subscribes to the light of TheFire buildings and keeps the round of ignition in persisted state,
 * with -1 meaning unlit. Tick compares the current round against that round plus the required
 * span.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.EternalFlame
{
    public class EternalFlameAchievementService : IReactiveUnlockAchievementService, ITickableUnlockAchievementService
    {
        private readonly IBuildingService _buildingService;
        private readonly ITickService _tickService;
        private readonly EternalFlameAchievementDefinition _definition;
        private readonly StateFunc<EternalFlameStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public EternalFlameAchievementService(IBuildingService buildingService, ITickService tickService, EternalFlameAchievementDefinition definition, StateFunc<EternalFlameStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _buildingService = buildingService;
            _tickService = tickService;
            _definition = definition;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            // Buildings other than TheFire map to an empty stream, so only fire lights feed the
            // subscription; all fires share one stored round.
            _buildingService.Observe(building => building switch
                {
                    TheFire theFire => theFire.Light.OnActiveChangedAsObservable(),
                    _ => Observable.Empty<bool>()
                })
                .Subscribe(active =>
                {
                    if (active)
                    {
                        // Only the first activation is recorded, so a repeated active value does
                        // not restart the count.
                        if (_stateFunc.Invoke().FireIgnitedAtTick == -1)
                        {
                            _stateFunc.Invoke().FireIgnitedAtTick = _tickService.Tick.Round;
                        }
                    }
                    else
                    {
                        // Any fire going out resets the value to -1, and the span restarts at the
                        // next ignition.
                        _stateFunc.Invoke().FireIgnitedAtTick = -1;
                    }
                })
                .AddToScene();
        }

        public void Tick(Tick tick)
        {
            // Without this return, -1 plus 12000 equals 11999, and round 11999 would unlock with
            // no fire lit.
            if (_stateFunc.Invoke().FireIgnitedAtTick == -1)
            {
                return;
            }
            
            // Example: a fire lit at round 200, with 12000 required, unlocks at round 12200, and
            // only on that exact round.
            if (tick.Round == _stateFunc.Invoke().FireIgnitedAtTick + _definition.FireMustBeActiveInTicks)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
