using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public static class NotificationExtensions
    {
        public static LocaKey ToTitleLocaKey(this NotificationId eventId) =>
            new(TableReferenceId.Notifications, $"notifications.{eventId}.title");

        public static LocaKey ToDescriptionLocaKey(this NotificationId eventId) =>
            new(TableReferenceId.Notifications, $"notifications.{eventId}.description");
    }
}
