/*
 * Unlocks ReeglobDingdong when any alive agent's name changes. Initialize watches each alive
 * agent's name stream, and Skip(1) drops the first value of each, so only a later change unlocks.
 * The constructor takes the concrete AgentService but stores it as IAgentService.
 */
using System.Linq;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ReeglobDingdong
{
    public class ReeglobDingdongAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IAgentService _agentService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public ReeglobDingdongAchievementService(AgentService agentService, UnlockAchievementAction unlockAction)
        {
            _agentService = agentService;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            _agentService.AliveAgents
                .Observe(agent => agent.OnNameChangedAsObservable().Skip(1))
                .Subscribe(_ => _unlockAction.Invoke())
                .AddToScene();
        }
    }
}
