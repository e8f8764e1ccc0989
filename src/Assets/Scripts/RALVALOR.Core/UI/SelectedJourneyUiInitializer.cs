/*
 * Keeps the journey window in step with the selected journey, handling each selection on the main
 * thread. A non-null journey plays a select sound when the window is already open or a menu-open
 * sound when it is not, then shows the window. A null journey hides the window. Any hiding of the
 * journey window clears the journey selection.
 */
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class SelectedJourneyUiInitializer : IInitializable
    {
        private readonly ISelectedJourneyService _selectedJourneyService;
        private readonly IUIElementService _uiElementService;

        [Inject]
        public SelectedJourneyUiInitializer(ISelectedJourneyService selectedJourneyService, IUIElementService uiElementService)
        {
            _selectedJourneyService = selectedJourneyService;
            _uiElementService = uiElementService;
        }

        public void Initialize()
        {
            _selectedJourneyService.OnJourneySelectedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(value => {
                    if (value != null) {
                        // Visibility is read before ShowUiElement runs. For example, switching
                        // from one journey to another while the window is open plays the select
                        // sound rather than the menu-open one.
                        if (_uiElementService.IsVisible(UIElementId.JourneyWindow)) {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_Select);
                        }
                        else {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_MenuOpen);
                        }

                        _uiElementService.ShowUiElement(UIElementId.JourneyWindow);
                    } else {
                        _uiElementService.HideUiElement(UIElementId.JourneyWindow);
                    }
                }).AddToScene();

            _uiElementService.OnUIElementHiddenAsObservable()
                .Where(id => id == UIElementId.JourneyWindow)
                .Subscribe(_ => {
                    _selectedJourneyService.ClearSelection();
                }).AddToScene();
        }
    }
}
