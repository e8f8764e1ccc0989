/*
 * Stores notification DTOs by int key and copies them to and from GameData.notifications.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public class NotificationRepository : IntKeyRepository<NotificationDto>, INotificationRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.notifications);
            // The next id is one past the highest loaded: ids 3 and 7 give 8, and an empty list
            // gives DefaultIfEmpty(0) + 1 = 1.
            NextId = data.notifications.Select(dto => dto.Id).DefaultIfEmpty(0).Max() + 1;
        }

        public override void Write(GameData data)
        {
            data.notifications = FindAll().ToList();
        }
    }
}
