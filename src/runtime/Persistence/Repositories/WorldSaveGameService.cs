/*
 * Saves the world behind an overlay. Save force-pauses the tick under the overlay's reason and
 * shows the overlay, then calls Persist on the persistence service and awaits SaveAsync on the
 * save-game service.
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Time;
using RALVALOR.Core.UI;
using Zenject;

namespace RALVALOR.Core.Persistence
{
    public class WorldSaveGameService : IWorldSaveGameService
    {
        private readonly ISaveGamePersistenceService _saveGamePersistenceService;
        private readonly ISaveGameService _saveGameService;
        private readonly IUIElementService _uiElementService;
        private readonly ITickService _tickService;

        [Inject]
        public WorldSaveGameService(
            ISaveGamePersistenceService saveGamePersistenceService,
            ISaveGameService saveGameService,
            IUIElementService uiElementService,
            ITickService tickService
        )
        {
            _saveGamePersistenceService = saveGamePersistenceService;
            _saveGameService = saveGameService;
            _uiElementService = uiElementService;
            _tickService = tickService;
        }

        public async UniTask Save(bool hideOverlayAfterSave = true)
        {
            _tickService.Tick.ForcePause(ForcedPauseReason.SaveGameOverlay);
            _uiElementService.ShowUiElement(UIElementId.SaveGameOverlay);

            try
            {
                _saveGamePersistenceService.Persist();
                await _saveGameService.SaveAsync();
            }
            finally
            {
                // Because this sits in finally, hiding and resuming happen even when Persist or
                // SaveAsync throws. With hideOverlayAfterSave false, the tick stays paused and the
                // overlay stays shown, so the caller must hide it and resume with the same
                // ForcedPauseReason itself.
                if (hideOverlayAfterSave)
                {
                    _uiElementService.HideUiElement(UIElementId.SaveGameOverlay);
                    _tickService.Tick.ForceResume(ForcedPauseReason.SaveGameOverlay);
                }
            }
        }
    }
}
