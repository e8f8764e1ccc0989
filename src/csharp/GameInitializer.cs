/*
 * Reacts to each game-over signal from the game service on the main thread. It sends the
 * end-of-run telemetry event, deletes the save game, then shows a result window. A won run shows
 * the disclaimer window instead when the game settings type asks for it; any other outcome shows
 * the plain result window. AddToScene ties the subscription to the scene's lifetime.
 */
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Telemetry;
using RALVALOR.Core.UI;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Game
{
    public class GameInitializer :
        IInitializable
    {
        private readonly IGameService _gameService;
        
        private readonly IUIElementService _uiElementService;

        private readonly ISaveGameService _saveGameService;

        private readonly IMainSceneTelemetryService _mainSceneTelemetryService;

        [Inject]
        public GameInitializer(
            IGameService gameService,
            IUIElementService uiElementService, 
            ISaveGameService saveGameService, 
            IMainSceneTelemetryService mainSceneTelemetryService)
        {
            _gameService = gameService;
            _uiElementService = uiElementService;
            _saveGameService = saveGameService;
            _mainSceneTelemetryService = mainSceneTelemetryService;
        }

        public void Initialize()
        {
            _gameService.OnGameOverAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(status =>
                {
                    _mainSceneTelemetryService.SendEndRunEvent(status);
                    
                    // Runs for every outcome, won, lost or given up, and before any window is
                    // shown.
                    _saveGameService.DeleteSaveGame();

                    var uiElementId = status == SuccessStatus.Won &&
                                      GameSettings.Type.ShowResultWindowDisclaimer()
                        ? UIElementId.ResultWindowDisclaimer
                        : UIElementId.ResultWindow; 
                    _uiElementService.ShowUiElement(uiElementId);
                })
                .AddToScene();
        }
    }
}
