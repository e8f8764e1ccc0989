/*
 * Base class that reports its Type as Regular and leaves the other definition members to
 * subclasses.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    [Serializable]
    public abstract class RegularNotificationDefinition : NotificationDefinition, IRegularNotificationDefinition
    {
        public override NotificationType Type => NotificationType.Regular;
    }
}
