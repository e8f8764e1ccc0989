/*
 * A shown notification: its definition, the tick it appeared at, its message context, and an
 * optional click action that HasClickAction reports.
 */
namespace RALVALOR.Core.Models.Messages.Notifications
{
    public interface INotification
    {
        Notifications.Definitions.INotificationDefinition Definition { get; }
        int ShownAtTick { get; }
        IMessageContext Context { get; }
        void InvokeClickAction();
        bool HasClickAction { get; }
    }
}
