/*
 * Unlocks TheTribeSurvived on every game-over event whose status is Won, with no further
 * condition. The subscription is tied to the scene through AddToScene.
 */
using UniRx;
using Zenject;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.TheTribeSurvived
{
    public class TheTribeSurvivedAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IGameService _gameService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public TheTribeSurvivedAchievementService(IGameService gameService, UnlockAchievementAction unlockAction)
        {
            _gameService = gameService;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            _gameService.OnGameOverAsObservable()
                .Where(status => status == SuccessStatus.Won)
                .Subscribe(_ => _unlockAction())
                .AddToScene();
        }
    }
}
