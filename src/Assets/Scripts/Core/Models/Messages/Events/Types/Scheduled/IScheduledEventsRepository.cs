/*
 * Repository of ScheduledEventsDto keyed by int, adding nothing to IIntKeyRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled {
    public interface IScheduledEventsRepository : IIntKeyRepository<ScheduledEventsDto> {
    }
}
