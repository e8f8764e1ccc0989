/*
 * Three urgency levels that a notification definition reports through Severity.
 */
namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public enum NotificationSeverity
    {
        Info,
        Warning,
        Error
    }
}
