/*
 * Unlocks ANewDawn when the time of day changes to dawn while the tick's day count is 1, provided
 * no agent has disappeared by then. Nothing is checked per tick: Initialize must run to create the
 * subscription, and after that only time-of-day changes drive the check.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ANewDawn
{
    public class ANewDawnAchievementService : IReactiveUnlockAchievementService
    {
        private readonly ISunlightService _sunlightService;
        private readonly ITickService _tickService;
        private readonly IAgentService _agentService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public ANewDawnAchievementService(ISunlightService sunlightService, ITickService tickService, IAgentService agentService, ANewDawnAchievementDefinition definition, UnlockAchievementAction unlockAction)
        {
            _sunlightService = sunlightService;
            _tickService = tickService;
            _agentService = agentService;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            // Skip(1) drops the first value the stream delivers, so that value never unlocks, even
            // if it is dawn on day 1.
            _sunlightService.OnTimeOfDayChangedAsObservable()
                .Skip(1)
                .Where(timeOfDay => timeOfDay == TimeOfDay.Dawn)
                .Where(_ => _tickService.Tick.Days == 1)
                .Subscribe(_ =>
                {
                    // This is checked at that dawn, and a single disappeared agent is enough to
                    // block the unlock.
                    if (_agentService.DisappearedAgents.Count == 0)
                    {
                        _unlockAction.Invoke();
                    }
                })
                .AddToScene();
        }
    }
}
