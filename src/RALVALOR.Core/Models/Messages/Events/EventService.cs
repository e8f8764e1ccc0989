/*
 * Builds one Event per injected definition during Initialize, restoring shown ticks and selected
 * options from the repository when a saved record exists, and indexes the events both by id and by
 * definition type. Regular, riot and panic events are picked at random by weight among those whose
 * conditions hold, and regular ones are first narrowed to the category and type that a calculator
 * returns. Showing an event calls ShownAgain on it and raises OnTriggered, and scheduled events
 * arrive through the scheduled event service's observable. Save rewrites the event, chain-context
 * and calculator records, while Load restores them and raises OnTriggered again for events saved
 * as active. Initialize must run first, because the dictionaries stay null until then.
 */
namespace RALVALOR.Core.Models.Messages.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using RALVALOR.Core.Balancings;
    using RALVALOR.Core.Util.Logging;
    using RALVALOR.Core.Models.Acts;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Disasters;
    using RALVALOR.Core.Models.Messages.Events.Chains;
    using RALVALOR.Core.Models.Messages.Events.Definitions;
    using RALVALOR.Core.Models.Messages.Events.Types.Regular;
    using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
    using RALVALOR.Core.Persistence;
    using RALVALOR.Core.Time;
    using RALVALOR.Core.Util;
    using RALVALOR.Core.Util.Randomness;
    using RALVALOR.Core.Util.UniRx;
    using UniRx;
    using UnityEngine;
    using Zenject;
    using Logger = RALVALOR.Core.Util.Logging.Logger;

    public class EventService : IEventService, IInitializable, IPersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(EventService));

        /// <summary>
        /// Field-injected, so it is set only after the constructor returns; Initialize is the first
        /// member here that reads it.
        /// </summary>
        [Inject]
        private IMessageEnvironment _messageEnvironment;

        private readonly IEventRepository _eventRepository;
        private readonly IEventChainContextRepository _eventChainContextRepository;
        private readonly IScheduledEventService _scheduledEventService;
        private readonly IRegularEventCalculatorRepository _regularEventCalculatorRepository;
        private readonly IList<IEventDefinition> _eventDefinitions;
        private readonly IEventEffects _eventEffects;
        private readonly ITickService _tickService;
        private readonly IAgentService _agentService;
        private readonly RegularEventCalculator _regularEventCalculator;
        /// <summary>
        /// Keyed by definition id and null until Initialize runs; ToDictionary throws if two
        /// definitions share an id.
        /// </summary>
        private Dictionary<EventId, Event> _events;
        /// <summary>
        /// Holds the same Event instances as _events, grouped by definition type. A type with no
        /// definitions has no key, which is why ShowRandomEvent and TimeSinceLastShown use
        /// TryGetValue.
        /// </summary>
        private Dictionary<EventType, List<Event>> _eventTypes;
        /// <summary>
        /// Initialize fills this with one fresh context per EventChainId value, and Load replaces
        /// the whole dictionary with the saved contexts.
        /// </summary>
        private IDictionary<EventChainId, IEventChainContext> _eventChainContexts = new Dictionary<EventChainId, IEventChainContext>();

        public event EventTriggeredHandler OnTriggered;

        [Inject]
        public EventService(
            IEventRepository eventRepository,
            IList<IEventDefinition> eventDefinitions,
            IEventEffects eventEffects,
            ITickService tickService,
            IAgentService agentService,
            IEventChainContextRepository eventChainContextRepository,
            IScheduledEventService scheduledEventService,
            Balancing balancing,
            IActService actService,
            IRegularEventCalculatorRepository regularEventCalculatorRepository,
            IDisasterService disasterService)
        {
            _eventRepository = eventRepository;
            _eventDefinitions = eventDefinitions;
            _eventEffects = eventEffects;
            _tickService = tickService;
            _agentService = agentService;
            _eventChainContextRepository = eventChainContextRepository;
            _scheduledEventService = scheduledEventService;
            _regularEventCalculatorRepository = regularEventCalculatorRepository;
            // The act id and the disaster flag are read through these delegates when the
            // calculator uses them, not captured here, so later changes to the act or disaster are
            // seen.
            _regularEventCalculator = new RegularEventCalculator(balancing.Events.Probability, () => actService.CurrentAct.Id, () => disasterService.CurrentDisaster.IsPresent, true);
        }

        public void Initialize()
        {
            // Chain contexts are created before any event so each event can receive the context
            // matching its definition's chain id; calling Initialize twice would throw on the
            // duplicate keys passed to Add.
            Enums.GetValues<EventChainId>()
                .ForEach(id => _eventChainContexts.Add(id, new EventChainContext {Id = id}));

            var events = _eventDefinitions.Select(eventDefinition =>
            {
                var context = new MessageContext();
                var triggers = new MessageTriggers();
                // FirstOrDefault over the dictionary yields a default pair when no entry matches,
                // so an unknown chain id gives a null context rather than an exception.
                var eventChainContext = _eventChainContexts.FirstOrDefault(kvp => kvp.Key == eventDefinition.EventChainId).Value;
                // A saved DTO supplies the shown ticks and selected options; without one the event
                // starts with empty lists. Each event gets its own MessageContext and
                // MessageTriggers.
                var evt = _eventRepository.FindById(eventDefinition.Id)
                    .Map(dto => new Event(eventDefinition, dto.ShownTicks, dto.SelectedOptions, _tickService.Tick, _messageEnvironment, context, triggers, _eventEffects, eventChainContext))
                    .OrElseGet(() => new Event(eventDefinition, new List<int>(), new List<EventOption>(), _tickService.Tick, _messageEnvironment, context, triggers, _eventEffects, eventChainContext));
                evt.Initialize();

                return evt;
            }).ToArray();

            // The earlier ToArray materialises the events once, so both dictionaries share the
            // same instances instead of re-running the Select and building new Event objects.
            _events = events.ToDictionary(evt => evt.EventDefinition.Id);

            _eventTypes = events
                .GroupBy(evt => evt.EventDefinition.Type)
                .ToDictionary(evt => evt.Key, evt => evt.ToList());

            // Scheduled triggers go through OnScheduledEventTriggered, which shows an event only
            // if its id is known and its event conditions hold.
            _scheduledEventService.OnTriggeredAsObservable()
                .Subscribe(OnScheduledEventTriggered)
                .AddToScene();

            LogRegularEventStats();
        }

        public bool ShowRandomRegularEvent()
        {
            // Calculate supplies the category and regular event type. A candidate must have a
            // weighted definition matching both and must have its conditions fulfilled, and
            // TakeRandomOne chooses among the candidates using each Weight.
            var result = _regularEventCalculator.Calculate();
            // Indexes directly, so the definitions must include at least one Regular event or this
            // throws KeyNotFoundException.
            var regularEvent = _eventTypes[EventType.Regular]
                .Where(e => e.EventDefinition is IWeightedEventDefinition)
                .Where(e =>
                {
                    var weightedEvent = (IWeightedEventDefinition) e.EventDefinition;
                    return weightedEvent.Category == result.Category && weightedEvent.RegularEventType == result.EventType;
                })
                .Where(e => e.ConditionsFulfilled)
                .TakeRandomOne(e => ((IWeightedEventDefinition) e.EventDefinition).Weight);

            // A null result means no candidate passed the filters; a warning is logged and the
            // caller gets false.
            if (regularEvent != null)
            {
                ShowEvent(regularEvent);

                return true;
            }

            Logger.LogWarning($"Could not show any random weighted event type={result.EventType} category={result.Category}, because there was none with its condition fulfilled");

            return false;
        }

        /// <summary>
        /// Logs a debug table of weighted regular events per category and type. Every enum
        /// combination starts at zero, so empty categories and types still appear, and each
        /// category header shows the sum of its counts; regular events without a weighted
        /// definition are not counted.
        /// </summary>
        private void LogRegularEventStats()
        {
            if (!_eventTypes.ContainsKey(EventType.Regular))
            {
                return;
            }

            var regularEvents = _eventTypes[EventType.Regular];
            var eventStats = new Dictionary<RegularEventCategory, IDictionary<RegularEventType, int>>();

            Enums.GetValues<RegularEventCategory>().ForEach(category => {
                eventStats[category] = new Dictionary<RegularEventType, int>();
                Enums.GetValues<RegularEventType>().ForEach(type =>
                {
                    eventStats[category][type] = 0;
                });
            });
            regularEvents.ForEach(regularEvent => {
                if (regularEvent.EventDefinition is IWeightedEventDefinition weighted)
                {
                    eventStats[weighted.Category][weighted.RegularEventType]++;
                }
            });

            var builder = new StringBuilder();
            builder.AppendLine("Regular Event Stats:");

            foreach (var category in eventStats.Keys)
            {
                var sum = eventStats[category].Values.Sum();
                builder.AppendLine($"\nCategory: {category} ({sum})");

                foreach (var type in eventStats[category].Keys)
                {
                    builder.AppendLine($"Type: {type} - Count: {eventStats[category][type]}");
                }
            }

            Logger.LogDebug(builder.ToString());
        }

        public bool ShowRandomRiotEvent()
        {
            return ShowRandomEvent(EventType.Riot);
        }

        public bool ShowRandomPanicEvent()
        {
            return ShowRandomEvent(EventType.Panic);
        }

        /// <summary>
        /// Riot and panic selection has no category filter. It drops scheduled definitions, keeps
        /// events whose conditions hold, and casts each remaining definition to
        /// IWeightedEventDefinition for its weight, so every such definition must implement it. A
        /// type with no events at all returns false without logging.
        /// </summary>
        private bool ShowRandomEvent(EventType eventType)
        {
            if (_eventTypes.TryGetValue(eventType, out var events))
            {
                var regularEvent = events
                    .Where(e => !(e.EventDefinition is IScheduledEventDefinition) && e.ConditionsFulfilled)
                    .TakeRandomOne(e => ((IWeightedEventDefinition) e.EventDefinition).Weight);

                if (regularEvent != null)
                {
                    ShowEvent(regularEvent);

                    return true;
                }

                Logger.LogInfo($"Could not show event of type {eventType} because no event has its conditions fulfilled");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that has no definition.
        /// </summary>
        public void ShowEvent(EventId eventId)
        {
            ShowEvent(_events[eventId]);
        }

        private void ShowEvent(Event evt)
        {
            Logger.LogInfo($"Showed event {evt.EventDefinition.Id}");
            // The event is updated through ShownAgain before OnTriggered fires. OnTriggered is
            // null-checked, so with no subscribers only that update happens.
            evt.ShownAgain();
            OnTriggered?.Invoke(evt);
        }

        /// <summary>
        /// Unknown ids are ignored. The gate here is EventConditionsFulfilled, whereas the random
        /// pickers check ConditionsFulfilled.
        /// </summary>
        private void OnScheduledEventTriggered(EventId eventId)
        {
            if (_events.TryGetValue(eventId, out var evt) && evt.EventConditionsFulfilled)
            {
                ShowEvent(evt);
            }
        }

        public IEnumerable<IEvent> Events => _events.Values;

        public bool WasShown(EventId eventId, int minimumTimeInTicksSinceLastTimeShown = 0)
        {
            // False for unknown ids and for events never shown. With the default minimum of 0 any
            // past showing counts; a minimum of 10 with TimeSinceLastTimeShown at 7 returns false.
            return _events.TryGetValue(eventId, out var evt) && evt.WasShown && evt.TimeSinceLastTimeShown >= minimumTimeInTicksSinceLastTimeShown;
        }

        public bool WasShown(EventId eventId, EventOption option, int minimumTimeInTicksSinceShown = 0)
        {
            if (_events.TryGetValue(eventId, out var evt))
            {
                // The last chosen option must also equal the given one, so an event with no chosen
                // option yet returns false.
                return WasShown(eventId, minimumTimeInTicksSinceShown) && evt.LastChosenEventOption.Filter(o => o == option).IsPresent;
            }

            return false;
        }

        /// <summary>
        /// Returns the smallest TimeSinceLastTimeShown among shown events of the type, which is the
        /// most recent showing. For example, shown events at 30 and 12 give 12. The result is null
        /// if the type has no events or none of them was shown.
        /// </summary>
        public int? TimeSinceLastShown(EventType eventType)
        {
            if (_eventTypes.TryGetValue(eventType, out var events))
            {
                int? timeSinceLastAgentTriggered = null;

                foreach (var evt in events)
                {
                    if (evt.WasShown)
                    {
                        if (timeSinceLastAgentTriggered == null)
                        {
                            timeSinceLastAgentTriggered = evt.TimeSinceLastTimeShown;
                        }
                        else
                        {
                            timeSinceLastAgentTriggered = Mathf.Min((int) timeSinceLastAgentTriggered, evt.TimeSinceLastTimeShown);
                        }
                    }
                }

                return timeSinceLastAgentTriggered;
            }

            return null;
        }

        public void Save()
        {
            // Each repository is emptied and then rewritten from memory. The calculator record is
            // saved without a prior RemoveAll.
            _eventRepository.RemoveAll();
            _events.Values.ForEach(evt => _eventRepository.Save(evt.ToDto()));
            _eventChainContextRepository.RemoveAll();
            _eventChainContexts.Values.ForEach(context => _eventChainContextRepository.Save(context.ToDto()));
            _regularEventCalculatorRepository.Save(_regularEventCalculator.ToDto());
        }

        public void Load()
        {
            // Replaces the chain contexts with the saved ones, resolving agent ids through the
            // agent service, and reattaches each context to the events of its chain. Events whose
            // chain has no saved context keep the one assigned in Initialize, but that context is
            // no longer in the dictionary.
            _eventChainContexts = _eventChainContextRepository.FindAll()
                .ToDictionary(dto => dto.Id, dto => EventChainContext.FromDto(dto, _agentService.FindById));
            _eventChainContexts.Values.ForEach(eventChainContext => _events.Values.Where(e => e.EventDefinition.EventChainId == eventChainContext.Id)
                .ForEach(e => e.EventChainContext = eventChainContext));

            // Saved records whose id matches no current definition are skipped.
            _eventRepository.FindAll().ForEach(dto =>
            {
                if (!_events.TryGetValue(dto.Id, out var evt))
                {
                    return;
                }

                evt.Load(dto);

                // Only active events get their message context rebuilt. A missing single agent
                // becomes null, missing agents are dropped from the list, and OnTriggered is
                // raised again for handlers that subscribed before Load ran.
                if (dto.Active)
                {
                    evt.Context.Agent = _agentService.FindById(dto.Context.Agent).OrElse(null);
                    evt.Context.Agents = dto.Context.Agents.Select(id => _agentService.FindById(id)).Where(agent => agent.IsPresent).Select(agent => agent.Value).ToList();
                    evt.Context.Count = dto.Context.Count;
                    evt.Context.QuadrantId = dto.Context.QuadrantId;
                    evt.Context.Position = dto.Context.Position;
                    evt.Context.ResourceType = dto.Context.ResourceType;

                    OnTriggered?.Invoke(evt);
                }
            });

            // Without a stored record the calculator keeps the state it was constructed with.
            var calculatorDto = _regularEventCalculatorRepository.FindOne();
            if (calculatorDto.IsPresent)
            {
                _regularEventCalculator.InitializeFromDto(calculatorDto.Value);
            }
        }
    }
}
