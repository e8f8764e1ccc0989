/*
 * Shows inner-conflict events when conflicts change. Initialize caches the events of type
 * InnerConflict, then subscribes to step and status changes from the conflict service, ignoring
 * both while a save game is restoring and tying the subscriptions to the scene. Each step change
 * shows one random scoring event of that conflict type that the conflict has not triggered yet and
 * records it on the conflict. Status changes show the start event for Ongoing, a draw or
 * winner-specific end event for Resolved, and the fight event for the current winner for Fighting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.InnerConflicts
{
    public class InnerConflictsEventService : IInitializable
    {
        private readonly IEventService _eventService;
        private readonly IInnerConflictService _innerConflictService;
        private readonly ISaveGamePersistenceStatusService _saveGamePersistenceStatusService;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(InnerConflictsEventService));

        [Inject]
        public InnerConflictsEventService(
            IEventService eventService,
            IInnerConflictService innerConflictService,
            ISaveGamePersistenceStatusService saveGamePersistenceStatusService)
        {
            _eventService = eventService;
            _innerConflictService = innerConflictService;
            _saveGamePersistenceStatusService = saveGamePersistenceStatusService;
        }

        /// <summary>
        /// Checked on each notification; while restoring, step and status changes show nothing and
        /// register no triggered events.
        /// </summary>
        private bool SaveGameIsRestoring =>
            _saveGamePersistenceStatusService.Status == SaveGamePersistenceStatus.Restoring;

        /// <summary>
        /// Set in Initialize; the lookup helpers read it, so they must not run before Initialize.
        /// </summary>
        private IEvent[] _innerConflictEvents;

        public void Initialize()
        {
            _innerConflictEvents = _eventService.Events
                .Where(evt => evt.EventDefinition.Type == EventType.InnerConflict)
                .ToArray();

            CompositeDisposable disposables = new CompositeDisposable();

            _innerConflictService.OnInnerConflictStepChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(kvp =>
                {
                    (IInnerConflict conflict, int _) = kvp;
                    // Only scoring events are candidates here; the step number from the pair is
                    // ignored.
                    IEnumerable<IEvent> conflictScoringEvents = GetEventsForConflict(conflict.Definition.Type)
                        .Where(evt => evt.EventDefinition is IConflictScoringEvent);
                    ShowRandomUniqueEvent(conflict, conflictScoringEvents);
                })
                .AddTo(disposables);

            _innerConflictService.OnInnerConflictStatusChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(kvp =>
                {
                    (IInnerConflict conflict, InnerConflictStatus status) = kvp;
                    // The three status checks are separate ifs; any status other than Ongoing,
                    // Resolved or Fighting shows nothing.
                    if (status == InnerConflictStatus.Ongoing)
                    {
                        // If several definitions implement IConflictStartEvent, only the first in
                        // cached order is shown.
                        InnerConflictEventDefinition innerConflictEvent = GetEventDefinitionsForConflict(conflict.Definition.Type)
                            .FirstOrDefault(evt => evt is IConflictStartEvent);

                        _eventService.ShowEvent(innerConflictEvent.Id);
                    }

                    if (status == InnerConflictStatus.Resolved)
                    {
                        var result = conflict.Result;
                        IEnumerable<InnerConflictEventDefinition> conflictEventDefinitions =
                            GetEventDefinitionsForConflict(conflict.Definition.Type);

                        // A draw shows the neutral end event; otherwise the first sided end event
                        // whose winning faction equals the winner's type is shown, so a win by
                        // faction A picks the end event declared for A.
                        if (result.IsDraw)
                        {
                            InnerConflictEventDefinition innerConflictEvent = conflictEventDefinitions
                                .FirstOrDefault(evt => evt is IConflictNeutralEndEvent);
                            _eventService.ShowEvent(innerConflictEvent.Id);
                        }
                        else
                        {
                            InnerConflictEventDefinition innerConflictEvent = conflictEventDefinitions
                                .FirstOrDefault(evt => evt is IConflictSidedEndEvent sidedEvent &&
                                                       sidedEvent.WinningFaction == result.Winner.Type);

                            _eventService.ShowEvent(innerConflictEvent.Id);
                        }
                    }

                    if (status == InnerConflictStatus.Fighting)
                    {
                        // This branch also reads the result's winner, so the winner must be set by
                        // the time the status becomes Fighting.
                        var winner = conflict.Result.Winner;
                        InnerConflictEventDefinition innerConflictEvent = GetEventDefinitionsForConflict(conflict.Definition.Type)
                            .Where(evt => evt is IConflictFightEvent)
                            .FirstOrDefault(evt => evt is IConflictFightEvent fightEvent &&
                                                   fightEvent.WinningFaction == winner.Type);

                        _eventService.ShowEvent(innerConflictEvent.Id);
                    }
                })
                .AddTo(disposables);

            disposables.AddToScene();
        }

        private void ShowRandomUniqueEvent(
            IInnerConflict conflict,
            IEnumerable<IEvent> events
            )
        {
            // Example: with scoring events A, B and C, where A was already triggered and C fails
            // its conditions, only B remains and is the one chosen.
            IEvent[] notCalledEvents = events
                .Where(evt => !conflict.HasTriggeredEvent(evt.EventDefinition.Id))
                .Where(evt => evt.ConditionsFulfilled)
                .ToArray();

            // When every candidate was used or fails its conditions, a warning is logged and
            // nothing is shown or registered.
            if (!notCalledEvents.Any())
            {
                Logger.LogWarning(
                    $"Could not show unique event for conflict {conflict.Definition.Type}");
                return;
            }

            EventId randomUniqueEventId = notCalledEvents.TakeRandomOne()
                .EventDefinition.Id;
            _eventService.ShowEvent(randomUniqueEventId);
            // Registering the id keeps it from being picked again on later steps of the same
            // conflict.
            conflict.RegisterTriggeredEvent(randomUniqueEventId);
        }

        /// <summary>
        /// Casts each cached event of the conflict type to InnerConflictEventDefinition, giving the
        /// definitions the status handlers search by marker interface.
        /// </summary>
        private IEnumerable<InnerConflictEventDefinition> GetEventDefinitionsForConflict(InnerConflictType innerConflictType)
        {
            return GetEventsForConflict(innerConflictType)
                .Select(evt => (InnerConflictEventDefinition)evt.EventDefinition)
                .Where(def => def.InnerConflictType == innerConflictType);
        }

        /// <summary>
        /// The cast requires every InnerConflict-typed event to use an
        /// InnerConflictEventDefinition; the query is lazy and re-runs on each enumeration.
        /// </summary>
        private IEnumerable<IEvent> GetEventsForConflict(InnerConflictType innerConflictType)
        {
            return _innerConflictEvents.Where(evt =>
                ((InnerConflictEventDefinition)evt.EventDefinition).InnerConflictType == innerConflictType);
        }
    }
}
