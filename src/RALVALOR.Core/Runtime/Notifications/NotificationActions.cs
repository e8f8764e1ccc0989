/*
 * Carries out what notification click actions ask for, opening a UI element or moving the camera,
 * each after posting a Fabric sound event. Zenject injects the UI element and camera reposition
 * services, and Notification hands this object to the definition's click action.
 */
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Camera;
using RALVALOR.Core.UI;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions {
    public class NotificationActions : INotificationActions
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(NotificationActions));
        private readonly IUIElementService _uiElementService;
        private readonly ICameraRepositionService _cameraRepositionService;

        [Inject]
        public NotificationActions(IUIElementService uiElementService, ICameraRepositionService cameraRepositionService)
        {
            _uiElementService = uiElementService;
            _cameraRepositionService = cameraRepositionService;
        }
        
        public void ShowUiElement(UIElementId uiElementId)
        {
            // The menu-open sound is posted before the element is shown, so it plays even if
            // showing does nothing.
            FabricEventManager.PostEvent(FabricEventName.UI_Button_MenuOpen);
            _uiElementService.ShowUiElement(uiElementId);
        }

        public void MoveCameraTo(Position position)
        {
            // A null position logs a warning and returns before the sound, so neither audio nor
            // camera movement happens.
            if (position == null)
            {
                Logger.LogWarning("Position to move the camera to is null. You might want to set it in the message context.");
                return;
            }
            
            FabricEventManager.PostEvent(FabricEventName.UI_Button_Select);
            _cameraRepositionService.RepositionFast(position);
        }
    }
}
