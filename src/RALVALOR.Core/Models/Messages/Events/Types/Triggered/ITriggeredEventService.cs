/*
 * Triggered message service for events; it adds nothing, so it differs from its base only as a
 * type.
 */
using RALVALOR.Core.Models.Messages.Types.Triggered;

namespace RALVALOR.Core.Models.Messages.Events.Types.Triggered
{
    public interface ITriggeredEventService : ITriggeredMessageService
    {
    }
}
