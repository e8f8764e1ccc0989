/*
 * Service that shows events, either a specific one by id or a random regular, riot or panic event.
 * It answers whether an event, or one of its options, was shown, optionally at least some ticks
 * ago, and how long it has been per event type. Each triggered event is announced through
 * OnTriggered.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Definitions;

namespace RALVALOR.Core.Models.Messages.Events
{
    public interface IEventService
    {
        event EventTriggeredHandler OnTriggered;
        IEnumerable<IEvent> Events { get; }
        bool WasShown(EventId eventId, int minimumTimeInTicksSinceLastTimeShown = 0);
        bool WasShown(EventId eventId, EventOption option, int minimumTimeInTicksSinceShown = 0);
        bool ShowRandomRegularEvent();
        bool ShowRandomRiotEvent();
        bool ShowRandomPanicEvent();
        void ShowEvent(EventId eventId);
        /// <summary>
        /// Returns a nullable int, so callers must handle the case where no value is available.
        /// </summary>
        int? TimeSinceLastShown(EventType eventType);
    }

    public delegate void EventTriggeredHandler(IEvent evt);
}
