/*
 * Links disaster start and end notifications to disaster events. On initialization it keeps the
 * events whose definition type is Disaster and subscribes to the disaster service's triggered and
 * ended streams, both tied to the scene's lifetime. When a disaster starts, each matching event
 * whose conditions hold is shown. When it ends, shown definitions with an end callback for that
 * disaster type run it first, then each matching disaster event whose conditions hold applies its
 * own end effects.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Disaster
{
    public class DisasterEventService : IInitializable
    {
        private readonly IEventService _eventService;
        private readonly IDisasterService _disasterService;
        private readonly IEventEffects _eventEffects;

        [Inject]
        public DisasterEventService(IEventService eventService, IDisasterService disasterService, IEventEffects eventEffects)
        {
            _eventService = eventService;
            _disasterService = disasterService;
            _eventEffects = eventEffects;
        }

        public void Initialize()
        {
            // Materialized once at startup; both subscriptions reuse this fixed array for every
            // disaster.
            IEvent[] disasterEvents = _eventService
                .Events
                .Where(evt => evt.EventDefinition.Type == EventType.Disaster)
                .ToArray();

            InitializeDisasterEvents(disasterEvents);
        }

        private void InitializeDisasterEvents(System.Collections.Generic.IEnumerable<IEvent> disasterEvents)
        {
            // The casts to IDisasterEventDefinition below require every Disaster-typed definition
            // to implement that interface, or the cast throws inside the subscription.
            _disasterService.OnDisasterTriggeredAsObservable()
                .Subscribe(disaster =>
                {
                    // Configure disaster start:
                    disasterEvents.Where(evt => ((IDisasterEventDefinition)evt.EventDefinition).DisasterType == disaster.DisasterType)
                        .ForEach(ShowEvent);
                })
                .AddToScene();

            _disasterService.OnDisasterEndedAsObservable()
                .Subscribe(disaster =>
                {
                    // Scans all events of any type, keeping only those already shown whose end
                    // callback targets the ended disaster type; the query is lazy and runs in
                    // ForEach.
                    IEnumerable<IHasDisasterEndCallback> definitionsEndingDisasters = _eventService.Events
                        .Where(evt => evt.EventDefinition is IHasDisasterEndCallback)
                        .Where(evt => _eventService.WasShown(evt.EventDefinition.Id))
                        .Select(evt => (IHasDisasterEndCallback)evt.EventDefinition)
                        .Where(def => def.DisasterType == disaster.DisasterType);

                    definitionsEndingDisasters.ForEach(def => def.OnDisasterEnd(_eventEffects));

                    // Configure disaster end:
                    disasterEvents.Where(evt =>
                            ((IDisasterEventDefinition)evt.EventDefinition).DisasterType == disaster.DisasterType)
                        .ForEach(EndDisaster);
                })
                .AddToScene();
        }

        private void ShowEvent(IEvent evt)
        {
            if (evt.ConditionsFulfilled)
            {
                _eventService.ShowEvent(evt.EventDefinition.Id);
            }
        }

        private void EndDisaster(IEvent evt)
        {
            // Conditions are checked again at end time, so an event whose conditions no longer
            // hold skips its end effects even if it was shown at the start.
            if (evt.ConditionsFulfilled)
            {
                ((IDisasterEventDefinition)evt.EventDefinition).EndDisaster(_eventEffects);
            }
        }
    }
}
