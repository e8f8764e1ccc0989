/*
 * Keeps the trade-route selection and the selected-route window in step in both directions. A
 * selection change shows the window when a route is selected and hides it otherwise. Hiding that
 * window, by any path, clears the selection.
 */
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class SelectedTradeRouteUIInitializer : IInitializable
    {
        private readonly ISelectedTradeRouteService _selectedTradeRouteService;
        private readonly IUIElementService _uiElementService;

        [Inject]
        public SelectedTradeRouteUIInitializer(ISelectedTradeRouteService selectedTradeRouteService, IUIElementService uiElementService)
        {
            _selectedTradeRouteService = selectedTradeRouteService;
            _uiElementService = uiElementService;
        }

        public void Initialize()
        {
            _selectedTradeRouteService.OnSelectionChangedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(value => {
                    // The second tuple item decides visibility: non-null shows the window, null
                    // hides it.
                    if (value.Item2 != null) {
                        _uiElementService.ShowUiElement(UIElementId.TradeRouteSelectedWindow);
                    } else {
                        _uiElementService.HideUiElement(UIElementId.TradeRouteSelectedWindow);
                    }
                }).AddToScene();

            // Only hide events for this window count; hiding other UI elements leaves the
            // selection untouched.
            _uiElementService.OnUIElementHiddenAsObservable()
                .Where(id => id == UIElementId.TradeRouteSelectedWindow)
                .Subscribe(_ => {
                    // Without this, closing the window would leave a route selected with no window
                    // showing it.
                    _selectedTradeRouteService.ClearSelection();
                }).AddToScene();
        }
    }
}
