/*
 * Connects a definition to the message triggers it is fired by, given a message context.
 */
namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public interface ITriggeredNotificationDefinition
    {
        void TriggeredBy(IMessageTriggers triggers, IMessageContext context);
    }
}
