/*
 * Raises scripted in-game messages when game events or scheduled rounds match the trigger
 * conditions each message declares. Initialize builds round-keyed lookup tables from the message
 * set and subscribes one handler per event stream. Each handler filters the messages whose
 * triggers match the event, and for a match it writes context such as position, quadrant or count
 * onto that message before handing it on. Tick then reads the lookup tables every round. A
 * concrete subclass supplies the message set and decides how a matched message is displayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Types.Triggered
{
    /// <summary>
    /// Generic base for one message type T. Subclasses provide Messages and ShowMessage; everything
    /// else, including the subscriptions and the round lookups, is shared.
    /// </summary>
    public abstract class TriggeredMessageService<T> :
        IInitializable, ITriggeredMessageService, RALVALOR.Core.Time.ITickable where T : ITriggeredMessage
    {
        private readonly IAgentService _agentService;
        private readonly IBuildingService _buildingService;
        private readonly ITheFireService _theFireService;
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;
        private readonly INightHornService _nightHornService;
        private readonly ISunlightService _sunlightService;
        private readonly IDisasterService _disasterService;
        private readonly IActService _actService;
        private readonly ICaravanService _caravanService;
        private readonly ISaveGamePersistenceStatusService _saveGamePersistenceStatusService;
        private readonly IInnerConflictService _innerConflictService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly IResourceClusterService _resourceClusterService;

        /// <summary>
        /// Maps a round number to every message that lists that round among its trigger ticks. It
        /// is filled by InitializeTickTriggeredMessages and is null until then.
        /// </summary>
        private Dictionary<int, List<T>> _messagesAtTick;
        /// <summary>
        /// Maps a round to (count, message) pairs. The round is computed from a disaster's start
        /// tick and the count in the message's trigger, so one message can appear under several
        /// rounds with different counts.
        /// </summary>
        private Dictionary<int, List<Tuple<int, T>>> _disasterMessagesAtTick;
        /// <summary>
        /// Maps a disaster's end tick to the messages that trigger on that disaster type ending.
        /// </summary>
        private Dictionary<int, List<T>> _disasterEndMessagesAtTick;
        
        /// <summary>
        /// This is enumerated again on every event and at setup, and it is never cached here.
        /// Context written during a Where predicate lands on the same element that ForEach passes
        /// to ShowMessage, because LINQ yields each element right after its predicate runs.
        /// </summary>
        protected abstract IEnumerable<T> Messages { get; }

        protected TriggeredMessageService(
            ISaveGamePersistenceStatusService saveGamePersistenceStatusService,
            IAgentService agentService,
            IBuildingService buildingService,
            ITheFireService theFireService,
            ISpiritualUpgradesService spiritualUpgradesService,
            INightHornService nightHornService,
            ISunlightService sunlightService,
            IDisasterService disasterService,
            IActService actService,
            ICaravanService caravanService,
            IInnerConflictService innerConflictService,
            ISectorExplorationService sectorExplorationService,
            IResourceClusterService resourceClusterService)
        {
            _agentService = agentService;
            _buildingService = buildingService;
            _theFireService = theFireService;
            _spiritualUpgradesService = spiritualUpgradesService;
            _nightHornService = nightHornService;
            _sunlightService = sunlightService;
            _disasterService = disasterService;
            _actService = actService;
            _caravanService = caravanService;
            _saveGamePersistenceStatusService = saveGamePersistenceStatusService;
            _innerConflictService = innerConflictService;
            _sectorExplorationService = sectorExplorationService;
            _resourceClusterService = resourceClusterService;
        }

        /// <summary>
        /// InitializeTickTriggeredMessages must run before the first Tick, because Tick reads the
        /// three dictionaries it builds. The remaining calls only add subscriptions, so their order
        /// only affects which handler runs first when several react to the same event.
        /// </summary>
        public void Initialize()
        {
            InitializeTickTriggeredMessages();
            InitializeAgentDisappearMessages();
            InitializeTheFireLightEmittingRadiusMessages();
            InitializeRitualConcludedMessages();
            InitializeSpiritualUpgradeUnlockable();
            InitializeNightHornStatusChanged();
            InitializeTimeOfDayChanged();
            InitializeCurrentActChanged();
            InitializeCaravanArrived();
            InitializeBuildingPlaced();
            InitializeDisasterStages();
            InitializeInnerConflicts();
            InitializeSectorExploration();
            InitializeResourceClusterDiscovery();
        }

        private void InitializeAgentDisappearMessages()
        {
            // This subscription has no SaveGameIsRestoring filter, so agent disappearances
            // reported during a restore can also show messages.
            _agentService.OnAgentDisappearedAsObservable()
                .Subscribe(tuple =>
                {
                    var (agent, reason) = tuple;
                    Messages
                        .Where(evt =>
                        {
                            // The trigger decides from both the agent and the disappearance
                            // reason. Context is filled only for matching messages, so messages
                            // that do not match keep whatever context they had before.
                            var isTriggered = evt.Triggers.AgentDisappears(agent, reason);
                            if (isTriggered)
                            {
                                evt.Context.Agent = agent;
                                evt.Context.QuadrantId = agent.QuadrantId;
                                evt.Context.Position = agent.CurrentPosition;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeTickTriggeredMessages()
        {
            // Flattens each message into (tick, message) pairs and groups them by tick. For
            // example, message A with ticks {5, 10} and message B with ticks {10} give {5: [A],
            // 10: [A, B]}. A tick repeated within one message adds that message twice.
            _messagesAtTick = Messages
                .Where(evt => evt.Triggers.Ticks.Count > 0)
                .SelectMany(evt => evt.Triggers.Ticks.Select(tick => Tuple.Create(tick, evt)))
                .GroupBy(tuple => tuple.Item1, pair => pair)
                .ToDictionary(
                    pair => pair.Key,
                    pair => pair.Select(tuple => tuple.Item2).ToList());
            
            // For every (disasterType, startTick) pair, each message trigger (disasterType, count)
            // of the same type yields the key startTick - count * 480 with the value (count,
            // message). For example, a start at 2000 with count 2 gives key 1040, and with count 0
            // it gives key 2000. Entries from different disasters that land on the same key share
            // one list.
            _disasterMessagesAtTick = _disasterService.DisasterStartTicks
                .SelectMany(tuple => 
                    Messages
                        .Where(message => message.Triggers.Disasters.Count > 0)
                        .SelectMany(message => message.Triggers.Disasters
                            .Where(t => t.Item1 == tuple.Item1)
                            .Select(t => Tuple.Create(t.Item2, tuple.Item2 - (t.Item2 * 480), message))))
                .GroupBy(tuple => tuple.Item2, pair => pair)
                .ToDictionary(
                    pair => pair.Key,
                    pair => pair.Select(tuple => Tuple.Create(tuple.Item1, tuple.Item3)).ToList());
            
            // The key is the end tick itself, with no offset. A message that lists the same
            // disaster type twice is added twice under that tick.
            _disasterEndMessagesAtTick = _disasterService.DisasterEndTicks
                .SelectMany(tuple =>
                    Messages
                        .Where(message => message.Triggers.DisasterEnds.Count > 0)
                        .SelectMany(message => message.Triggers.DisasterEnds
                            .Where(disasterType => disasterType == tuple.Item1)
                            .Select(t => Tuple.Create(message, tuple.Item2))))
                .GroupBy(tuple => tuple.Item2, pair => pair)
                .ToDictionary(
                    pair => pair.Key,
                    pair => pair.Select(t => t.Item1).ToList());
        }

        /// <summary>
        /// All three lookups use tick.Round as the key. In one round, plain tick messages are shown
        /// first, then disaster-start messages, then disaster-end messages.
        /// </summary>
        public void Tick(Tick tick)
        {
            ShowMessagesAtTick(tick);
            ShowDisasterMessagesAtTick(tick);
            ShowDisasterEndsMessagesAtTick(tick);
        }

        private void ShowMessagesAtTick(Tick tick)
        {
            // Rounds with no scheduled messages return early, so only an exact match on Round
            // shows anything.
            if (!_messagesAtTick.TryGetValue(tick.Round, out var messages)) return;

            messages.ForEach(ShowMessage);
        }
        
        private void ShowDisasterMessagesAtTick(Tick tick)
        {
            if (!_disasterMessagesAtTick.TryGetValue(tick.Round, out var disasterMessages)) return;
            
            // The same message object can appear more than once in this list with different
            // counts. Count is overwritten just before each ShowMessage call, so each call sees
            // the count of its own entry at that moment.
            foreach (var (count, message) in disasterMessages)
            {
                message.Context.Count = count;
                // Disaster messages are placed at the center of TheFire rather than at a disaster
                // location.
                message.Context.Position = _theFireService.TheFire.Center;
                ShowMessage(message);
            }
        }
        
        private void ShowDisasterEndsMessagesAtTick(Tick tick)
        {
            if (!_disasterEndMessagesAtTick.TryGetValue(tick.Round, out var messages)) return;
            
            foreach (var message in messages)
            {
                message.Context.Position = _theFireService.TheFire.Center;
                ShowMessage(message);   
            }
        }

        private void InitializeTheFireLightEmittingRadiusMessages()
        {
            // Only non-negative radius triggers are kept, so a negative value means the message
            // ignores the fire's radius. Messages are grouped by exact radius, so a message fires
            // only when the effective radius equals its value. For example, messages set to 3 fire
            // on a change to 3 but not on a change to 4.
            var theFireLightEmittingRadiusMessages = Messages
                .Where(evt => evt.Triggers.TheFireLightEmittingRadius >= 0)
                .GroupBy(evt => evt.Triggers.TheFireLightEmittingRadius, pair => pair)
                .ToDictionary(
                    pair => pair.Key,
                    pair => pair.ToList());
            
            // Observe maps every building to an event stream. Only TheFire buildings contribute
            // radius changes, each paired with the fire that raised it; every other building
            // contributes an empty stream.
            _buildingService.Observe(building =>
                {
                    if (building is TheFire theFire)
                    {
                        return theFire.Light.OnEffectiveRadiusChangedAsObservable().Select(radius => Tuple.Create(theFire, radius));
                    }
                    else
                    {
                        return Observable.Empty<Tuple<TheFire, int>>();
                    }
                })
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(fireAndRadius =>
                {
                    if (!theFireLightEmittingRadiusMessages.TryGetValue(fireAndRadius.Item2, out var messages)) return;
                    
                    foreach (var message in messages)
                    {
                        // Uses the center of the fire that changed, not _theFireService.TheFire,
                        // so the position follows the building that raised the event.
                        message.Context.Position = fireAndRadius.Item1.Center;
                        ShowMessage(message);
                    }
                })
                .AddToScene();
        }

        private void InitializeRitualConcludedMessages()
        {
            _buildingService.OnRitualConcludedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(tuple =>
                {
                    // The tuple from the ritual event is passed straight to each trigger, and no
                    // context is written before ShowMessage.
                    Messages
                        .Where(evt => evt.Triggers.RitualConcluded(tuple))
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeSpiritualUpgradeUnlockable()
        {
            _spiritualUpgradesService.OnUpgradeCanBeUnlockedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(type =>
                {
                    Messages
                        .Where(evt => evt.Triggers.SpiritualUpgradeUnlockable(type))
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeNightHornStatusChanged()
        {
            _nightHornService.OnNightHornStatusChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(tuple =>
                {
                    var (status, mode) = tuple;

                    Messages
                        .Where(message =>
                        {
                            // Both the status and the mode take part in the match. The position is
                            // set to the center of the main fire only for matching messages.
                            var isTriggered = message.Triggers.NightHornToggled(status, mode);
                            if (isTriggered)
                            {
                                message.Context.Position = _theFireService.TheFire.Center;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeTimeOfDayChanged()
        {
            _sunlightService.OnTimeOfDayChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(timeOfDay =>
                {
                    Messages
                        .Where(message =>
                        {
                            // TimeOfDays is a list, so one message can fire at several times of
                            // day.
                            var isTriggered = message.Triggers.TimeOfDays.Contains(timeOfDay);
                            if (isTriggered)
                            {
                                message.Context.Position = _theFireService.TheFire.Center;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeCurrentActChanged()
        {
            _actService.OnCurrentActChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(act =>
                {
                    Messages
                        .Where(message =>
                        {
                            // Matching uses the Id of the act that is now current, taken from the
                            // change event.
                            var isTriggered = message.Triggers.Acts.Contains(act.Current.Id);
                            if (isTriggered)
                            {
                                message.Context.Position = _theFireService.TheFire.Center;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeCaravanArrived()
        {
            _caravanService.Caravans
                .Observe(c => c.OnArrivedAtDestinationAsObservable())
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(c =>
                {
                    Messages
                        .Where(evt =>
                        {
                            // Caravan arrival matches on the caravan's destination quadrant. The
                            // message is placed at the caravan's current position when the event
                            // is handled.
                            var isTriggered = evt.Triggers.CaravanArrivedAtOutpost(c.Destination);
                            if (isTriggered)
                            {
                                evt.Context.QuadrantId = c.Destination;
                                evt.Context.Position = c.CurrentPosition;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeBuildingPlaced()
        {
            _buildingService.OnBuildingPlacedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(building =>
                {
                    // The count of buildings of this type is read once per placement and shared by
                    // every message predicate. This lets a trigger react to, for example, the n-th
                    // building of a type being placed.
                    var count = _buildingService.CountBuildingsOfType(building.Type);
                    Messages
                        .Where(evt =>
                        {
                            var isTriggered = evt.Triggers.BuildingPlaced(building.Type, count);
                            if (isTriggered)
                            {
                                evt.Context.QuadrantId = building.QuadrantId;
                                evt.Context.Position = building.Center;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeDisasterStages()
        {
            _disasterService.OnDisasterStageChangedAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(stage =>
                {
                    Messages
                        .Where(message =>
                        {
                            // DisasterStages holds predicates over the stage. One true predicate
                            // is enough for the message to fire.
                            var isTriggered = message.Triggers.DisasterStages.Any(predicate => predicate(stage));
                            if (isTriggered)
                            {
                                message.Context.Position = _theFireService.TheFire.Center;
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }
        
        private void InitializeInnerConflicts()
        {
            // Only status changes to Ongoing pass this filter, and the conflict is projected out
            // of the (conflict, status) pair. Neither inner-conflict subscription checks
            // SaveGameIsRestoring, and neither writes context before ShowMessage.
            _innerConflictService.OnInnerConflictStatusChangedAsObservable()
                .Where(kvp => kvp.Item2 == InnerConflictStatus.Ongoing)
                .Select(kvp => kvp.Item1)
                .Subscribe(conflict =>
                {
                    Messages
                        .Where(evt => evt.Triggers.InnerConflictOngoing.Contains(conflict.Definition.Type))
                        .ForEach(ShowMessage);
                })
                .AddToScene();

            // Each step change is tested against predicates over the conflict type and the step. A
            // message fires if any of its predicates returns true.
            _innerConflictService.OnInnerConflictStepChangedAsObservable()
                .Subscribe(kvp =>
                {
                    var (conflict, step) = kvp;
                    var conflictType = conflict.Definition.Type;
                    Messages
                        .Where(evt => evt.Triggers.InnerConflictSteps.Any(predicate => predicate(conflictType, step)))
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        private void InitializeSectorExploration()
        {
            _sectorExplorationService.OnSectorExploredAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(explorationResult =>
                {
                    Messages
                        .Where(evt =>
                        {
                            // The message is placed at the Center of the explored sector's
                            // centers, as computed by that helper.
                            var quadrantId = explorationResult.QuadrantId;
                            var isTriggered = evt.Triggers.SectorExplored(quadrantId);
                            if (isTriggered)
                            {
                                evt.Context.QuadrantId = quadrantId;
                                evt.Context.Position = explorationResult.SectorCenters.Center();
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }
        
        private void InitializeResourceClusterDiscovery()
        {
            _resourceClusterService.OnResourceClusterDiscoveredAsObservable()
                .Where(_ => !SaveGameIsRestoring)
                .Subscribe(resourceCluster =>
                {
                    Messages
                        .Where(evt =>
                        {
                            // The trigger matches on the cluster's quadrant only. ResourceType and
                            // Position are then filled from this particular cluster, with Position
                            // taken as the Center of its tile positions.
                            var isTriggered = evt.Triggers.ResourceClusterDiscovered(resourceCluster.QuadrantId);
                            if (isTriggered)
                            {
                                evt.Context.ResourceType = resourceCluster.Type;
                                evt.Context.Position = resourceCluster.Tiles.Select(tile => tile.Position).Center();
                            }
                            return isTriggered;
                        })
                        .ForEach(ShowMessage);
                })
                .AddToScene();
        }

        /// <summary>
        /// True only while a save game is being restored. Most handlers drop their events during
        /// that time, so that restored state does not replay messages.
        /// </summary>
        private bool SaveGameIsRestoring => _saveGamePersistenceStatusService.Status == SaveGamePersistenceStatus.Restoring;

        /// <summary>
        /// Receives a message after its context has been written. A message can arrive here many
        /// times, because nothing in this class marks a message as already shown.
        /// </summary>
        protected abstract void ShowMessage(T message);
    }
}
