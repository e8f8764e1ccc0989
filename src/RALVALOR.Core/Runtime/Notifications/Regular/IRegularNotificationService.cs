/*
 * A regular notification service is a tickable with no members of its own.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Messages.Notifications.Types.Regular
{
    public interface IRegularNotificationService : ITickable
    {
    }
}
