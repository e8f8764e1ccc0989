/*
 * Lets a notification's click action show a UI element or move the camera.
 */
using RALVALOR.Core.UI;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public interface INotificationActions
    {
        void ShowUiElement(UIElementId uiElementId);
        void MoveCameraTo(Position position);
    }
}
