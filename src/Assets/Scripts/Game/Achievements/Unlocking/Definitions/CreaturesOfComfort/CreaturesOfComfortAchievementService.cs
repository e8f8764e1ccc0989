/*
 * Unlocks CreaturesOfComfort once tribe discontent has stayed at or below the threshold for the
 * required number of ticks. Each tick first records the round if discontent is above the
 * threshold, then unlocks only on the round equal to that recorded round plus the required span.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.CreaturesOfComfort
{
    public class CreaturesOfComfortAchievementService : ITickableUnlockAchievementService
    {
        private readonly ITribeDiscontentService _tribeDiscontentService;
        private readonly CreaturesOfComfortAchievementDefinition _definition;
        private readonly StateFunc<CreaturesOfComfortStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public CreaturesOfComfortAchievementService(ITribeDiscontentService tribeDiscontentService, CreaturesOfComfortAchievementDefinition definition, StateFunc<CreaturesOfComfortStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _tribeDiscontentService = tribeDiscontentService;
            _definition = definition;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Tick(Tick tick)
        {
            // The update must come before the check, because a round above the threshold moves the
            // target forward before it is compared.
            if (_tribeDiscontentService.Discontent.Discontent > _definition.DiscontentThreshold)
            {
                _stateFunc.Invoke().DiscontentWasLastTimeAboveThresholdAtTick = tick.Round;
            }
            
            // Example: discontent last above the threshold at round 1000, with 4800 required,
            // unlocks at round 5800; with the default stored 0, the unlock comes at round 4800.
            if (tick.Round == _stateFunc.Invoke().DiscontentWasLastTimeAboveThresholdAtTick + _definition.DiscontentMustBeBelowThresholdInTicks)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
