/*
 * Turns the scheduled event service's OnTriggered delegate into a UniRx observable of EventId.
 * EventService subscribes to it in Initialize and shows the event when its conditions hold.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Scheduled
{
    using System;
    using RALVALOR.Core.Models.Messages.Events.Definitions;
    using UniRx;

    public static class ScheduledEventServiceExtensions
    {
        public static IObservable<EventId> OnTriggeredAsObservable(this IScheduledEventService scheduledEventService)
        {
            return Observable.FromEvent<ScheduledEventTriggeredHandler, EventId>(h => eventId => h(eventId), h => scheduledEventService.OnTriggered += h, h => scheduledEventService.OnTriggered -= h);
        }
    }
}
