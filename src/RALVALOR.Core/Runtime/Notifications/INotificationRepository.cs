/*
 * Notification DTO repository on the int-key repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public interface INotificationRepository : IIntKeyRepository<NotificationDto> {
    }
}
