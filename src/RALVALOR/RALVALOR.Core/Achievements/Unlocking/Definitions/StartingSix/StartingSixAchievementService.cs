/*
 * Unlocks StartingSix when a game ends with SuccessStatus.Won and the first NumberOfAgents agents
 * are all still around. The check runs once per game-over event, on a scene-scoped subscription.
 */
using UniRx;
using Zenject;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StartingSix
{
    public class StartingSixAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IGameService _gameService;
        private readonly IAgentService _agentService;
        private readonly MapConfiguration _mapConfiguration;
        private readonly UnlockAchievementAction _unlockAction;
        private readonly StartingSixAchievementDefinition _definition;

        [Inject]
        public StartingSixAchievementService(IGameService gameService, IAgentService agentService, MapConfiguration mapConfiguration, 
            UnlockAchievementAction unlockAction, StartingSixAchievementDefinition definition)
        {
            _gameService = gameService;
            _agentService = agentService;
            _mapConfiguration = mapConfiguration;
            _unlockAction = unlockAction;
            _definition = definition;
        }
        
        public void Initialize()
        {
            _gameService.OnGameOverAsObservable()
                .Where(status => status == SuccessStatus.Won)
                .Where(_ =>
                {
                    // Checks agent ids 1 through NumberOfAgents inclusive. With the default of 6
                    // it checks ids 1 to 6. With 0 the loop is skipped and any win unlocks.
                    for (int i = 1; i < 1 + _definition.NumberOfAgents; i++)
                    {
                        var agent = _agentService.FindById(i);
                        // A single agent that is not found, or is found but has disappeared, fails
                        // the whole check, so no unlock happens for this win.
                        if (agent.IsEmpty || agent.Value.IsDisappeared)
                        {
                            return false;
                        }
                    }
                    return true;
                })
                .Subscribe(_ => _unlockAction())
                .AddToScene();
        }
    }
}
