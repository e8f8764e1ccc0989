/*
 * Describes one notification kind: its id, severity and type, whether it fires only once, its
 * cooldown and display time in ticks, a condition check against environment and context, and an
 * optional click callback.
 */
using System;
using JetBrains.Annotations;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public interface INotificationDefinition
    {
        NotificationId Id { get; }

        NotificationSeverity Severity { get; }
        NotificationType Type { get; }
        bool FiresOnlyOnce { get; }

        int Cooldown { get; }
        int DisplayTimeInTicks { get; }

        bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context);
        [CanBeNull] Action<IMessageContext, INotificationActions> ClickAction { get; }
    }
}
