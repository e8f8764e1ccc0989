/*
 * Int-keyed store of one ScheduledEventsDto per round. Read loads all DTOs from GameData, and
 * Write copies every stored DTO back as a list.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled {
    public class ScheduledEventsRepository : IntKeyRepository<ScheduledEventsDto>, IScheduledEventsRepository {
        public override void Read(GameData data) {
            SaveAll(data.scheduledEvents);
        }

        public override void Write(GameData data) {
            data.scheduledEvents = FindAll().ToList();
        }
    }
}
