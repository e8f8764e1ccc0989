/*
 * Gives a triggered message its trigger set, its message context and its event-chain context.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Types.Triggered
{
    public interface ITriggeredMessage
    {
        MessageTriggers Triggers { get; }
        IMessageContext Context { get; }
        IEventChainContext EventChainContext { get; }
    }
}
