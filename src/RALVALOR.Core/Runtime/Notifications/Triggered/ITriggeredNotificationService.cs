/*
 * Triggered message service for notifications; it adds nothing, so it differs from its base only
 * as a type.
 */
using RALVALOR.Core.Models.Messages.Types.Triggered;

namespace RALVALOR.Core.Models.Messages.Notifications.Types.Triggered
{
    public interface ITriggeredNotificationService : ITriggeredMessageService
    {
    }
}
