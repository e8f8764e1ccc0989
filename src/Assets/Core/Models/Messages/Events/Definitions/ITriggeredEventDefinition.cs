/*
 * Event definition that registers its firing occasions on the message triggers for a given message
 * context.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface ITriggeredEventDefinition : IEventDefinition
    {
        void TriggeredBy(IMessageTriggers triggers, IMessageContext context);
    }
}
