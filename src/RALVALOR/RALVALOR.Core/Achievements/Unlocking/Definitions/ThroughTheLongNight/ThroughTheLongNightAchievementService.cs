/*
 * Unlocks ThroughTheLongNight whenever a disaster of type Eclipse ends. Other disaster types are
 * filtered out. The subscription lasts for the scene.
 */
using UniRx;
using Zenject;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ThroughTheLongNight
{
    public class ThroughTheLongNightAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IDisasterService _disasterService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public ThroughTheLongNightAchievementService(IDisasterService disasterService, UnlockAchievementAction unlockAction)
        {
            _disasterService = disasterService;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            _disasterService.OnDisasterEndedAsObservable()
                .Where(disaster => disaster.DisasterType == DisasterType.Eclipse)
                .Subscribe(_ => _unlockAction())
                .AddToScene();
        }
    }
}
