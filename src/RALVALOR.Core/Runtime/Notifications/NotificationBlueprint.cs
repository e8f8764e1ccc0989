/*
 * Wraps one notification definition as a candidate that the regular and triggered services test.
 * Initialize must run before use: it lets triggered definitions register their triggers against
 * this blueprint's context, then checks the declared type against the implemented interface.
 * ConditionsFulfilled combines the definition's own check with a shared condition passed in at
 * construction, and Reset swaps in a fresh context.
 */
using System;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Messages.Types.Triggered;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public class NotificationBlueprint : INotificationBlueprint, ITriggeredMessage
    {
        private readonly IMessageEnvironment _environment;
        private readonly Func<bool> _otherNotificationsConditions;

        public MessageTriggers Triggers { get; } = new MessageTriggers();
        public IMessageContext Context { get; private set; } = new MessageContext();
        public IEventChainContext EventChainContext { get; } = new EventChainContext();

        public NotificationBlueprint(INotificationDefinition definition, IMessageEnvironment environment, Func<bool> otherNotificationsConditions)
        {
            Definition = definition;
            _environment = environment;
            _otherNotificationsConditions = otherNotificationsConditions;
        }

        public void Initialize()
        {
            (Definition as ITriggeredNotificationDefinition)?.TriggeredBy(Triggers, Context);
            Validate();
        }

        private void Validate()
        {
            switch (Definition.Type)
            {
                // The when guards throw ArgumentException only on a mismatch; types other than
                // Regular and Triggered pass without any check.
                case NotificationType.Regular when !(Definition is IRegularNotificationDefinition):
                    throw new ArgumentException(
                        $"Event {Definition.Id} is of type {Definition.Type} and therefore must implement {"IRegularNotificationDefinition"}");
                case NotificationType.Triggered when !(Definition is ITriggeredNotificationDefinition):
                    throw new ArgumentException(
                        $"Event {Definition.Id} is of type {Definition.Type} and therefore must implement {"ITriggeredNotificationDefinition"}");
            }
        }

        public INotificationDefinition Definition { get; }

        public NotificationId Id => Definition.Id;
        
        /// <summary>
        /// &amp;&amp; short-circuits, so the shared condition is only evaluated when the
        /// definition's own check passes.
        /// </summary>
        public bool ConditionsFulfilled => Definition.ConditionsFulfilled(_environment, Context) && _otherNotificationsConditions();

        public void Reset()
        {
            // Only the context is replaced; Triggers and EventChainContext keep the objects
            // created with the blueprint.
            Context = new MessageContext();
        }
    }
}
