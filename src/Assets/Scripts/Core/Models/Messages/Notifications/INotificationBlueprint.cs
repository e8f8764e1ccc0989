/*
 * Pairs a notification definition with a triggered message's triggers and contexts, and exposes
 * whether its conditions currently hold and a Reset.
 */
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Messages.Types.Triggered;

namespace RALVALOR.Core.Models.Messages.Notifications
{
    public interface INotificationBlueprint : ITriggeredMessage
    {
        INotificationDefinition Definition { get; }
        NotificationId Id { get; }

        bool ConditionsFulfilled { get; }
        void Reset();
    }
}
