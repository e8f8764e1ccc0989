/*
 * Ticked scheduler that queues events either at a given tick or a number of ticks from now. When
 * an entry is due it raises OnTriggered with the event id.
 */
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled
{
    public interface IScheduledEventService : ITickable
    {
        event ScheduledEventTriggeredHandler OnTriggered;

        void ScheduleEventAtTick(EventId eventId, int tickEntry);
        void ScheduleEventInTicks(EventId eventId, int ticks);
    }

    public delegate void ScheduledEventTriggeredHandler(EventId eventId);
}
