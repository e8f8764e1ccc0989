/*
 * Extension methods compare tick distances against a definition's cooldown and display time. An
 * abstract serializable base holds the inspector-editable settings those checks read. Subclasses
 * supply the id, the type and the condition check, and may override the click action.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions {
    public static class NotificationDefinitionExtensions
    {
        public static bool CooldownOver(this INotificationDefinition definition, int currentTick, int shownAtTick)
        {
            // Shown at tick 100 with cooldown 30: tick 129 gives 29 and false, tick 130 gives 30
            // and true; a cooldown of 0 is over from the showing tick itself.
            return currentTick - shownAtTick >= definition.Cooldown;
        }
        
        public static bool StillDisplay(this INotificationDefinition definition, int currentTick, int shownAtTick)
        {
            // Strict less-than: with the default 24 ticks and shown at 100, this holds through
            // tick 123 and is false from 124.
            return currentTick - shownAtTick < definition.DisplayTimeInTicks;
        }
    }
    
    [Serializable]
    public abstract class NotificationDefinition : INotificationDefinition
    {
        [SerializeField] private bool enabled = true;
        [SerializeField] private NotificationSeverity severity;

        [SerializeField]
        private int displayTimeInTicks = 24;

        [SerializeField] private int cooldown;
        [SerializeField] private bool firesOnlyOnce;

        public abstract NotificationId Id { get; }
        public abstract NotificationType Type { get; }
        public abstract bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context);

        public NotificationSeverity Severity => severity;
        public bool FiresOnlyOnce => firesOnlyOnce;
        public int Cooldown => cooldown;
        public bool IsEnabled => enabled;
        public int DisplayTimeInTicks => displayTimeInTicks;
        /// <summary>
        /// A null default means no click behaviour, which Notification.HasClickAction reports as
        /// false.
        /// </summary>
        public virtual Action<IMessageContext, INotificationActions> ClickAction => null;
    }
}
