/*
 * Unlocks HowShocking on any tick where the number of agents in shock equals the number of active
 * agents. No state is kept, so the unlock action is called on every tick the counts match; with no
 * active agents and none in shock, both counts are zero and also match.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.HowShocking
{
    public class HowShockingAchievementService : ITickableUnlockAchievementService
    {
        private readonly IAgentStatsService _agentStatsService;
        private readonly IAgentService _agentService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public HowShockingAchievementService(IAgentStatsService agentStatsService, IAgentService agentService, UnlockAchievementAction unlockAction)
        {
            _agentStatsService = agentStatsService;
            _agentService = agentService;
            _unlockAction = unlockAction;
        }

        public void Tick(Tick tick)
        {
            if (_agentStatsService.AgentsInShock == _agentService.ActiveAgents.Count)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
