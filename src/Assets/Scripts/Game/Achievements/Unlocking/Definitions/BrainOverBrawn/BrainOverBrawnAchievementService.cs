/*
 * Unlocks BrainOverBrawn on any tick where the workers of all tinkeries, divided by the alive
 * agents, reach the definition's ratio. Each tick recomputes both counts and keeps no state, so
 * the unlock action is called on every tick the ratio holds, not once.
 */
using System.Linq;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.BrainOverBrawn
{
    public class BrainOverBrawnAchievementService : ITickableUnlockAchievementService
    {
        private readonly BrainOverBrawnAchievementDefinition _definition;
        private readonly IAgentService _agentService;
        private readonly IBuildingService _buildingService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public BrainOverBrawnAchievementService(BrainOverBrawnAchievementDefinition definition, IAgentService agentService, IBuildingService buildingService, UnlockAchievementAction unlockAction)
        {
            _definition = definition;
            _agentService = agentService;
            _buildingService = buildingService;
            _unlockAction = unlockAction;
        }

        public void Tick(Tick tick)
        {
            var workersInShops = _buildingService.GetBuildingsOfType<Tinkery>().Sum(tinkery => tinkery.Workers.Count);
            var allWorkers = _agentService.AliveAgents.Count;
            
            // The cast makes the division floating point: 3 workers among 6 alive agents gives
            // 0.5, which meets the default 0.5. With no alive agents and no workers, 0/0 gives
            // NaN, which fails the comparison.
            if ((float)workersInShops / allWorkers >= _definition.RatioOfTribeMembersWorkingInTinkeries)
            {
                _unlockAction.Invoke();
            }
        }
    }
}
