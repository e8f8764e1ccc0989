/*
 * Pairs a definition with the tick it was shown, its message context and an actions object, so a
 * click can run the definition's click action. ToDto saves only the running id, definition id,
 * tick and context, leaving out the actions object.
 */
using RALVALOR.Core.Models.Messages.Notifications.Definitions;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public class Notification : INotification
    {
        private readonly int _id;
        private readonly INotificationActions _actions;
        
        public Notification(int id, INotificationDefinition definition, int shownAtTick, IMessageContext context, INotificationActions actions)
        {
            _id = id;
            _actions = actions;
            ShownAtTick = shownAtTick;
            Context = context;
            Definition = definition;
        }

        public IMessageContext Context { get; }

        public void InvokeClickAction()
        {
            // ClickAction is read from the definition on every call, and the null-conditional
            // turns a click into a no-op when the definition has none.
            Definition.ClickAction?.Invoke(Context, _actions);
        }

        public bool HasClickAction => Definition.ClickAction != null;

        public INotificationDefinition Definition { get; }
        
        public int ShownAtTick { get; }
        
        public NotificationDto ToDto()
        {
            return new NotificationDto(_id, Definition.Id, ShownAtTick, Context.ToDto());
        }
    }
}
