/*
 * Keeps building placement from overlapping with the rest of the UI by setting up three reactive
 * subscriptions once at startup. While a placement is ongoing, a status change of the placement
 * service hides the building window. While a placement is ongoing, showing a UI element that
 * counts toward opened elements aborts the placement, and so does any triggered event. Each
 * subscription reads PlacementOngoing when the notification arrives, and each is tied to the
 * scene's lifetime through AddToScene.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class BuildingsUIInitializer : IInitializable
    {
        private readonly IPlaceBuildingService _placeBuildingService;
        private readonly IUIElementService _uiElementService;
        private readonly IEventService _eventService;

        [Inject]
        public BuildingsUIInitializer(
            IPlaceBuildingService placeBuildingService,
            IUIElementService uiElementService,
            IEventService eventService)
        {
            _placeBuildingService = placeBuildingService;
            _uiElementService = uiElementService;
            _eventService = eventService;
        }
        
        public void Initialize()
        {
            // Because of the PlacementOngoing filter, the window is hidden only when placement is
            // still active after the status change. A change that ends placement passes without
            // touching the UI.
            _placeBuildingService.OnStatusChangedAsObservable()
                .Where(_ => _placeBuildingService.PlacementOngoing)
                .Subscribe(_ =>
                {
                    _uiElementService.HideUiElement(UIElementId.BuildingWindow);
                })
                .AddToScene();
            
            // Only ids that report IsAddedToOpenedUiElements cancel placement, so other elements
            // can appear during placement without aborting it.
            _uiElementService.OnUIElementShownAsObservable()
                .Where(id => id.IsAddedToOpenedUiElements())
                .Where(_ => _placeBuildingService.PlacementOngoing)
                .Subscribe(_ =>
                {
                    _placeBuildingService.Abort();
                })
                .AddToScene();

            _eventService.OnTriggeredAsObservable()
                .Where(_ => _placeBuildingService.PlacementOngoing)
                .Subscribe(_ =>
                {
                    _placeBuildingService.Abort();
                })
                .AddToScene();
        }
    }
}
