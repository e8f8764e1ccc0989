/*
 * Keeps the agent selection window in step with the selected agent, handling each selection on the
 * main thread. When the selection holds a value, it plays a select sound if the window is already
 * open or a menu-open sound if not, then shows the window. An empty selection is ignored here.
 * Hiding the window from anywhere clears the agent selection, which keeps closing the window and
 * deselecting linked.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class SelectedAgentUiInitializer : IInitializable
    {
        private readonly ISelectedAgentService _selectedAgentService;
        private readonly IUIElementService _uiElementService;

        [Inject]
        public SelectedAgentUiInitializer(ISelectedAgentService selectedAgentService, IUIElementService uiElementService)
        {
            _selectedAgentService = selectedAgentService;
            _uiElementService = uiElementService;
        }

        public void Initialize()
        {
            _selectedAgentService.OnAgentSelectedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(value => {
                    if (value.IsPresent) {
                        // This is checked before ShowUiElement, so the sound reflects whether the
                        // window was already open before this selection.
                        if (_uiElementService.IsVisible(UIElementId.AgentSelectedWindow)) {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_Select);
                        }
                        else {
                            FabricEventManager.PostEvent(FabricEventName.UI_Button_MenuOpen);
                        }

                        _uiElementService.ShowUiElement(UIElementId.AgentSelectedWindow);
                    }
                }).AddToScene();

            _uiElementService.OnUIElementHiddenAsObservable()
                .Where(id => id == UIElementId.AgentSelectedWindow)
                .Subscribe(_ => {
                    _selectedAgentService.ClearSelection();
                }).AddToScene();
        }
    }
}
