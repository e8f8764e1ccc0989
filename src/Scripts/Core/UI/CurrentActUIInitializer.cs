/*
 * When the current act changes to one whose definition asks for it, this plays a notification
 * sound and opens the current-act window. Notifications are moved to the main thread before audio
 * or UI is touched, and the subscription lasts as long as the scene.
 */
using System;
using RALVALOR.Core.Audio;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class CurrentActUIInitializer : IInitializable
    {
        private readonly IActService _actService;
        private readonly IUIElementService _uiElementService;

        [Inject]
        public CurrentActUIInitializer(IActService actService, IUIElementService uiElementService)
        {
            _actService = actService;
            _uiElementService = uiElementService;
        }

        public void Initialize()
        {
            _actService.OnCurrentActChangedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(change =>
                {
                    // Acts whose definition has ShowCurrentActWindow set to false change silently,
                    // with no sound and no window.
                    if (change.Current.Definition.ShowCurrentActWindow)
                    {
                        // The id comes from the service's CurrentAct, not from the change payload.
                        // Act Five gets the final-act sound and every other act gets the new-act
                        // sound.
                        ActId currentActId = _actService.CurrentAct.Id;
                        var audioId = currentActId == ActId.Five
                            ? FabricEventName.UI_Notifications_FinalAct
                            : FabricEventName.UI_Notifications_NewAct;
                        FabricEventManager.PostEvent(audioId);
                        _uiElementService.ShowUiElement(UIElementId.CurrentAct);
                    }
                })
                .AddToScene();
        }
    }
}
