using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public class NotificationRepository : IntKeyRepository<NotificationDto>, INotificationRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.notifications);
        }

        public override void Write(GameData data)
        {
            data.notifications = FindAll().ToList();
        }
    }
}
