/*
 * Keeps the building selection window in step with the selected building. Each selection event is
 * a pair of the old and the new building. When the new one is set, a select or menu-open sound
 * plays depending on whether the window is already visible, and then the window is shown. When the
 * new one is null, the window is hidden. Hiding the window by any route clears the building
 * selection.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class SelectedBuildingUiInitializer : IInitializable
    {
        private readonly ISelectedBuildingService _selectedBuildingService;
        private readonly IUIElementService _uiElementService;

        [Inject]
        public SelectedBuildingUiInitializer(ISelectedBuildingService selectedBuildingService, IUIElementService uiElementService)
        {
            _selectedBuildingService = selectedBuildingService;
            _uiElementService = uiElementService;
        }

        public void Initialize()
        {
            _selectedBuildingService.OnBuildingSelectedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(value => {
                    // Item2 is the newly selected building. Item1, the previous one, is not used
                    // here.
                    if (value.Item2 != null) {
                        if (_uiElementService.IsVisible(UIElementId.BuildingSelectedWindow)) {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_Select);
                        }
                        else {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_MenuOpen);
                        }

                        _uiElementService.ShowUiElement(UIElementId.BuildingSelectedWindow);
                    } else {
                        _uiElementService.HideUiElement(UIElementId.BuildingSelectedWindow);
                    }
                }).AddToScene();

            _uiElementService.OnUIElementHiddenAsObservable()
                .Where(id => id == UIElementId.BuildingSelectedWindow)
                .Subscribe(_ => {
                    _selectedBuildingService.ClearSelection();
                }).AddToScene();
        }
    }
}
