namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public enum NotificationType
    {
        /// <summary>
        /// Regular notifications ask their conditions whenever pulled by
        /// the notification service.
        /// </summary>
        Regular,
        
        /// <summary>
        /// Triggered notifications only become activated via a message that is fired.
        /// </summary>
        Triggered
    }
}
