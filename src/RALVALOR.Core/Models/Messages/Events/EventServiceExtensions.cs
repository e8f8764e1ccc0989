/*
 * Adapts IEventService.OnTriggered into a UniRx observable of the triggered IEvent; each
 * subscription attaches its own handler and removes it on dispose.
 */
namespace RALVALOR.Core.Models.Messages.Events
{
    using System;

    public static class EventServiceExtensions
    {
        public static IObservable<IEvent> OnTriggeredAsObservable(this IEventService eventService)
        {
            return UniRx.Observable.FromEvent<EventTriggeredHandler, IEvent>(h => evt => h(evt), h => eventService.OnTriggered += h, h => eventService.OnTriggered -= h);
        }
    }
}
