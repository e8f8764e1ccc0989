/*
 * Unlocks PeaceOfMind once tribe fear has stayed at or below the threshold for the required number
 * of ticks. Each tick records the round if fear is above the threshold, then unlocks only on the
 * round equal to that recorded round plus the required span, so a round above the threshold pushes
 * the target forward before the check.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.PeaceOfMind
{
    public class PeaceOfMindAchievementService : ITickableUnlockAchievementService
    {
        private readonly ITribeFearService _tribeFearService;
        private readonly PeaceOfMindAchievementDefinition _definition;
        private readonly StateFunc<PeaceOfMindStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public PeaceOfMindAchievementService(ITribeFearService tribeFearService, PeaceOfMindAchievementDefinition definition, StateFunc<PeaceOfMindStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _tribeFearService = tribeFearService;
            _definition = definition;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Tick(Tick tick)
        {
            if (_tribeFearService.Fear.Fear > _definition.FearThreshold)
            {
                _stateFunc.Invoke().FearWasLastTimeAboveThresholdAtTick = tick.Round;
            }
            
            // Example: fear last above the threshold at round 300, with 4800 required, unlocks at
            // round 5100.
            if (tick.Round == _stateFunc.Invoke().FearWasLastTimeAboveThresholdAtTick + _definition.FearMustBeBelowThresholdInTicks)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
