/*
 * Builds title and description localization keys in the Notifications table from a notification
 * id.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public static class NotificationExtensions
    {
        /// <summary>
        /// The enum member's name is interpolated, so WaterDeath gives
        /// notifications.WaterDeath.title, and renaming a member changes its keys.
        /// </summary>
        public static LocaKey ToTitleLocaKey(this NotificationId notificationId) =>
            new(TableReferenceId.Notifications, $"notifications.{notificationId}.title");

        public static LocaKey ToDescriptionLocaKey(this NotificationId notificationId) =>
            new(TableReferenceId.Notifications, $"notifications.{notificationId}.description");
    }
}
