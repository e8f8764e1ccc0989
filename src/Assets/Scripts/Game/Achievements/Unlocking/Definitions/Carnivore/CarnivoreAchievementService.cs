/*
 * Unlocks Carnivore when a game is won without a crop farm ever having been placed. One
 * subscription sets a flag in the persisted state when a crop farm is placed, and the other reads
 * that flag at game over. The state is fetched through _stateFunc at each event rather than held
 * in a field.
 */
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Carnivore
{
    public class CarnivoreAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IGameService _gameService;
        private readonly IBuildingService _buildingService;
        private readonly StateFunc<CarnivoreStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public CarnivoreAchievementService(IGameService gameService, IBuildingService buildingService, StateFunc<CarnivoreStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _gameService = gameService;
            _buildingService = buildingService;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            // Nothing in this service clears the flag, so one placed crop farm rules the
            // achievement out for good in this state.
            _buildingService.OnBuildingPlacedAsObservable()
                .Where(building => building.Type == BuildingType.CropFarm)
                .Subscribe(_ => _stateFunc.Invoke().CropFarmBuilt = true)
                .AddToScene();
            
            _gameService.OnGameOverAsObservable()
                .Where(status => status == SuccessStatus.Won)
                .Where(_ => !_stateFunc.Invoke().CropFarmBuilt)
                .Subscribe(_ => _unlockAction.Invoke())
                .AddToScene();
        }
    }
}
