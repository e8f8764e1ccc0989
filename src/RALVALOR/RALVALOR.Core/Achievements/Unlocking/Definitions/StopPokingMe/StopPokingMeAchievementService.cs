/*
 * Unlocks StopPokingMe when the active tutorial finishing is the configured one and its current
 * step index is 0 at that moment. A tutorial that finishes on any later step does nothing. The
 * subscription lasts for the scene.
 */
using UniRx;
using Zenject;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StopPokingMe
{
    public class StopPokingMeAchievementService : IReactiveUnlockAchievementService
    {
        private readonly ITutorialsService _tutorialsService;
        private readonly StopPokingMeAchievementDefinition _definition;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public StopPokingMeAchievementService(ITutorialsService tutorialsService, StopPokingMeAchievementDefinition definition, UnlockAchievementAction unlockAction)
        {
            _tutorialsService = tutorialsService;
            _definition = definition;
            _unlockAction = unlockAction;
        }
        
        public void Initialize()
        {
            _tutorialsService.OnActiveTutorialFinishedAsObservable()
                .Where(tutorial => tutorial.Id == _definition.TutorialId)
                .Where(tutorial => tutorial.CurrentStep.Index == 0)
                .Subscribe(_ => _unlockAction())
                .AddToScene();
        }
    }
}
