/*
 * Base for notifications whose type is fixed as Triggered. Each subclass must register its own
 * trigger conditions through TriggeredBy.
 */
using System;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    [Serializable]
    public abstract class TriggeredNotificationDefinition : NotificationDefinition, ITriggeredNotificationDefinition
    {
        public override NotificationType Type => NotificationType.Triggered;

        public abstract void TriggeredBy(IMessageTriggers triggers, IMessageContext context);
    }
}
