/*
 * Turns a configured list of disaster schedule entries into round-based lookups and drives them
 * from the game tick. Initialize must run first: it validates the schedule, then fills the start,
 * end and per-round maps, the list of timed stages and the weather actions. Tick reads those
 * tables every round to raise start and end events and pass starting stages to the flood, locust
 * or plague service. It also ticks the one active DisasterStage and runs any weather action due
 * that round. OnLoaded rebuilds the active stage from the restored tick. The extension class maps
 * each DisasterType to localization keys, timeline entries and audio names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Disasters.Definitions;
using RALVALOR.Core.Models.Disasters.Definitions.Flood;
using RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages;
using RALVALOR.Core.Models.Disasters.Definitions.Locust;
using RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages;
using RALVALOR.Core.Models.Disasters.Definitions.Plague;
using RALVALOR.Core.Models.Disasters.Definitions.Plague.Stages;
using RALVALOR.Core.Models.Timeline;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Disasters
{
    /// <summary>
    /// Stays empty until Initialize runs, so Tick and the queries find nothing before then.
    /// </summary>
    public class DisasterService : IDisasterService, Time.ITickable, IInitializable, IPersistenceObserver
    {
        private readonly DisasterDefinitions _disasterDefinitions;
        private readonly ITickService _tickService;

        private readonly IFloodDisasterService _floodDisasterService;
        private readonly ILocustDisasterService _locustDisasterService;
        private readonly IPlagueDisasterService _plagueDisasterService;

        /// <summary>
        /// Filled with Dictionary.Add, so two schedule entries sharing a start tick throw during
        /// Initialize. The end-tick map below behaves the same way.
        /// </summary>
        private readonly IDictionary<int, Disaster> _disastersGroupedByStartValue = new Dictionary<int, Disaster>();
        private readonly IDictionary<int, Disaster> _disastersGroupedByEndValue = new Dictionary<int, Disaster>();
        /// <summary>
        /// Holds every round from a disaster's start up to but not including its end. For an entry
        /// from 120 to 360 it stores rounds 120 through 359.
        /// </summary>
        private readonly IDictionary<int, DisasterType> _disastersGroupedByRound = new Dictionary<int, DisasterType>();

        /// <summary>
        /// A list rather than a dictionary, because a zero-duration stage shares its start round
        /// with the stage after it. Both pairs must be kept and handled in order.
        /// </summary>
        private readonly IList<KeyValuePair<int, IDisasterStageDefinition>> _stages = new List<KeyValuePair<int, IDisasterStageDefinition>>();
        /// <summary>
        /// Keyed by absolute round. Dictionary.Add throws if two weather actions land on the same
        /// round.
        /// </summary>
        private readonly IDictionary<int, Action> _weatherSchedule = new Dictionary<int, Action>();

        /// <summary>
        /// Null when no stage is running: before the first stage, after a disaster ends, and after
        /// a zero-duration stage.
        /// </summary>
        private DisasterStage _currentDisasterStage;

        [Inject]
        public DisasterService(DisasterDefinitions disasterDefinitions
            , ITickService tickService
            , IFloodDisasterService floodDisasterService
            , ILocustDisasterService locustDisasterService
            , IPlagueDisasterService plagueDisasterService
        )
        {
            _disasterDefinitions = disasterDefinitions;
            _tickService = tickService;
            _floodDisasterService = floodDisasterService;
            _locustDisasterService = locustDisasterService;
            _plagueDisasterService = plagueDisasterService;
        }

        public void Initialize()
        {
            // Validation runs before any table is filled, so a bad schedule throws before the
            // service holds partial state.
            ValidateSchedule();
            InitializeDisasters();
        }

        private void ValidateSchedule()
        {
            // Aggregate without a seed throws on an empty sequence, so an empty schedule returns
            // here instead.
            if (_disasterDefinitions.Schedule.Count == 0)
            {
                return;
            }

            // Select is lazy; Aggregate enumerates it, so each entry's own checks run as the
            // pairwise overlap check reaches it. Both ticks must be multiples of 120, and the
            // start must come before the end.
            _disasterDefinitions.Schedule.Select((entry, i) =>
                {
                    if (entry.StartAtTick % 120 != 0)
                    {
                        throw new ArgumentException($"Disasters Schedule Element {i} is invalid: {nameof(entry.StartAtTick)} {entry.StartAtTick} must be multiple of {120}");
                    }

                    if (entry.EndAtTick % 120 != 0)
                    {
                        throw new ArgumentException($"Disasters Schedule Element {i} is invalid: {nameof(entry.EndAtTick)} {entry.EndAtTick} must be multiple of {120}");
                    }


                    if (entry.StartAtTick >= entry.EndAtTick)
                    {
                        throw new ArgumentException($"Disasters Schedule Element {i} is invalid: {nameof(entry.EndAtTick)} {entry.EndAtTick} must be greater than {nameof(entry.StartAtTick)} {entry.StartAtTick}");
                    }

                    return Tuple.Create(i, entry);
                })
                .Aggregate((first, second) =>
                {
                    // Each entry is compared only with the one before it, so the schedule must
                    // already be sorted by start. The next start must be strictly greater than the
                    // previous end. After an entry from 0 to 240, a start of 240 throws and a
                    // start of 360 passes.
                    if (first.Item2.EndAtTick >= second.Item2.StartAtTick)
                    {
                        throw new ArgumentException($"Disasters Schedule Element {first.Item1} and Element {second.Item1} must not overlap");
                    }

                    return second;
                });

            // Stages must be numbered 1, 2, 3… in list order, and their durations must add up
            // exactly to the entry's length. For an entry from 120 to 480, stages lasting 120 and
            // 240 pass; 120 and 120 throw.
            foreach (var entry in _disasterDefinitions.Schedule.OfType<IDisasterScheduleEntryWithStages>())
            {
                var totalStageDuration = 0;

                for (var i = 0; i < entry.Stages.Count; i++)
                {
                    var currentStageIndex = entry.Stages[i].Stage;
                    var expectedStageIndex = i + 1;

                    if (expectedStageIndex != currentStageIndex)
                    {
                        throw new ArgumentException($"{entry.Type} stage for Element {i} must be {expectedStageIndex} but found {currentStageIndex}");
                    }

                    totalStageDuration += entry.Stages[i].Duration;
                }

                var expectedDuration = entry.EndAtTick - entry.StartAtTick;

                if (expectedDuration != totalStageDuration)
                {
                    throw new ArgumentException($"Total duration of {totalStageDuration} for {entry.Type} stages do not match with expected duration of {entry.EndAtTick} - {entry.StartAtTick} = {expectedDuration}");
                }
            }
        }

        private void InitializeDisasters()
        {
            foreach (var disasterScheduleEntry in _disasterDefinitions.Schedule)
            {
                var start = disasterScheduleEntry.StartAtTick;
                var end = disasterScheduleEntry.EndAtTick;
                // Each entry gets its own Disaster, indexed three ways below: by start tick, by
                // end tick and by every round it covers.
                var disaster = new Disaster(disasterScheduleEntry.Type, start, end);

                _disastersGroupedByStartValue.Add(disaster.StartAtTick, disaster);
                _disastersGroupedByEndValue.Add(disaster.EndAtTick, disaster);

                for (var i = disaster.StartAtTick; i < disaster.EndAtTick; i++)
                {
                    _disastersGroupedByRound[i] = disaster.DisasterType;
                }

                // Entries that are none of these three types only get the lookup maps, with no
                // stage timeline or weather actions.
                switch (disasterScheduleEntry)
                {
                    case FloodDisasterScheduleEntry floodDisasterScheduleEntry:
                        SetNextStageDefinition(floodDisasterScheduleEntry);
                        SetupFloodScheduleEntry(floodDisasterScheduleEntry);
                        break;
                    case LocustDisasterScheduleEntry locustDisasterScheduleEntry:
                        SetNextStageDefinition(locustDisasterScheduleEntry);
                        SetupLocustScheduleEntry(locustDisasterScheduleEntry);
                        break;
                    case PlagueDisasterScheduleEntry plagueDisasterScheduleEntry:
                        SetNextStageDefinition(plagueDisasterScheduleEntry);
                        SetupPlagueScheduleEntry(plagueDisasterScheduleEntry);
                        break;
                }

                // Walks the stages in order, starting from WaterLevel.None. Each water-changing
                // stage steps the level up or down once and stores the result on itself. For
                // raise, raise, lower it stores None+1, None+2, then None+1 again.
                if (disasterScheduleEntry is IDisasterScheduleEntryWithStages disasterWithStages)
                {
                    var level = WaterLevel.None;
                    foreach (var stage in disasterWithStages.Stages)
                    {
                        if (stage is IWaterLevelChangingDisasterStageDefinition waterStage)
                        {
                            level = waterStage.RaisesWater ? level.GetNext() : level.GetPrevious();
                            waterStage.HighestWaterLevel = level;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every stage that references a next stage a link to the stage that follows it in
        /// the list. A last stage is allowed only when its CanBeLast is true.
        /// </summary>
        private void SetNextStageDefinition(IDisasterScheduleEntryWithStages entry)
        {
            for (var i = 0; i < entry.Stages.Count; i++)
            {
                var stage = entry.Stages[i];
                if (stage is IDisasterStageDefinitionReferencingNext stageReferencingNext)
                {
                    if (i + 1 >= entry.Stages.Count)
                    {
                        if (!stageReferencingNext.CanBeLast)
                        {
                            throw new ArgumentException($"Stage definition of type {stage.GetType()} implementing {nameof(IDisasterStageDefinitionReferencingNext)} with {nameof(IDisasterStageDefinitionReferencingNext.CanBeLast)} returning true must not be last in the stages list");
                        }

                        continue;
                    }

                    // A locust hive-spawning stage must be followed by a wave stage, and a plague
                    // infect stage by another infect stage. Flood raise and lower stages accept
                    // any next stage.
                    switch (stage)
                    {
                        case SpawnHivesLocustDisasterStageDefinition spawnHivesLocustDisasterStageDefinition:
                        {
                            var nextStage = entry.Stages[i + 1];
                            if (!(nextStage is WaveLocustDisasterStageDefinition waveLocustDisasterStageDefinition))
                            {
                                throw new ArgumentException("Stage after SpawnHivesLocustDisasterStageDefinition must be of type WaveLocustDisasterStageDefinition");
                            }

                            spawnHivesLocustDisasterStageDefinition.Next = waveLocustDisasterStageDefinition;
                            break;
                        }
                        case LowerWaterLevelsFloodDisasterStageDefinition lowerWaterLevelsFloodDisasterStage:
                        {
                            var nextStage = entry.Stages[i + 1];
                            lowerWaterLevelsFloodDisasterStage.Next = nextStage;
                            break;
                        }
                        case RaiseWaterLevelsFloodDisasterStageDefinition riseWaterLevelsFloodDisasterStage:
                        {
                            var nextStage = entry.Stages[i + 1];
                            riseWaterLevelsFloodDisasterStage.Next = nextStage;
                            break;
                        }
                        case InfectTribeDisasterStageDefinition plagueInfectTribeStage:
                        {
                            var nextStage = entry.Stages[i + 1];
                            if (!(nextStage is InfectTribeDisasterStageDefinition plagueWaveStage))
                            {
                                throw new ArgumentException("Stage after InfectTribeDisasterStageDefinition must be of type InfectTribeDisasterStageDefinition");
                            }

                            plagueInfectTribeStage.Next = plagueWaveStage;
                            break;
                        }
                    }
                }
            }
        }

        private void SetupFloodScheduleEntry(FloodDisasterScheduleEntry floodEntry)
        {
            // The three rain times are offsets from the entry's start. With a start of 240 and a
            // light-rain offset of 60, light rain begins at round 300.
            SetupScheduleEntry(floodEntry);
            var rainSchedule = floodEntry.RainSchedule;
            _weatherSchedule.Add(floodEntry.StartAtTick + rainSchedule.LightRainStart, _floodDisasterService.StartLightRain);
            _weatherSchedule.Add(floodEntry.StartAtTick + rainSchedule.HeavyRainStart, _floodDisasterService.StartHeavyRain);
            _weatherSchedule.Add(floodEntry.StartAtTick + rainSchedule.HeavyRainEnd, _floodDisasterService.StopRain);
        }

        private void SetupLocustScheduleEntry(LocustDisasterScheduleEntry locustEntry)
        {
            SetupScheduleEntry(locustEntry);
            // Locust weather is tied to the entry's own start and end ticks, not to its stages.
            _weatherSchedule.Add(locustEntry.StartAtTick, _locustDisasterService.StartLocustWeather);
            _weatherSchedule.Add(locustEntry.EndAtTick, _locustDisasterService.StopLocustWeather);
        }

        private void SetupPlagueScheduleEntry(PlagueDisasterScheduleEntry plagueEntry)
        {
            SetupScheduleEntry(plagueEntry);
        }

        /// <summary>
        /// Gives each stage an absolute start round by adding up earlier durations. With a start of
        /// 240 and durations 120, 0 and 240, the stages start at 240, 360 and 360.
        /// </summary>
        private void SetupScheduleEntry(IDisasterScheduleEntryWithStages entry)
        {
            var startAtTick = entry.StartAtTick;
            var stages = entry.Stages;
            var currentRound = startAtTick;
            foreach (var stage in stages)
            {
                _stages.Add(new KeyValuePair<int, IDisasterStageDefinition>(currentRound, stage));
                currentRound += stage.Duration;
            }
        }

        /// <summary>
        /// Returns the definitions' own list, not a copy of it.
        /// </summary>
        public IList<DisasterScheduleEntry> Schedule => _disasterDefinitions.Schedule;

        /// <summary>
        /// Order within a round is: start events, end events and the stage reset, stages that begin
        /// now, ticking the active stage, and finally weather.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (_disastersGroupedByStartValue.TryGetValue(tick.Round, out var disasterAfterValue))
            {
                OnDisasterTriggered?.Invoke(disasterAfterValue);
                OnDisasterStateChangedHandler?.Invoke(disasterAfterValue.DisasterType, true);
            }

            if (_disastersGroupedByEndValue.TryGetValue(tick.Round, out var disasterBeforeValue))
            {
                // Only the locust and plague services have an end hook; the other types go
                // straight to the end events.
                switch (disasterBeforeValue.DisasterType)
                {
                    case DisasterType.Eclipse:
                        break;
                    case DisasterType.Flood:
                        break;
                    case DisasterType.Locust:
                        _locustDisasterService.OnDisasterEnd();
                        break;
                    case DisasterType.Plague:
                        _plagueDisasterService.OnDisasterEnd();
                        break;
                    case DisasterType.Cataclysm:
                        break;
                    case DisasterType.SecondEclipse:
                        break;
                }

                OnDisasterEnded?.Invoke(disasterBeforeValue);
                OnDisasterStateChangedHandler?.Invoke(disasterBeforeValue.DisasterType, false);
                // Cleared after the end events, so an end handler can still read CurrentStage.
                _currentDisasterStage = null;
            }

            // Scans the whole timeline each round. When several stages begin in the same round,
            // each is handled and announced in list order. The last one with a nonzero duration
            // stays active.
            foreach (var stageDefinition in _stages.Where(pair => pair.Key == tick.Round).Select(pair => pair.Value))
            {
                switch (stageDefinition)
                {
                    case RaiseWaterLevelsFloodDisasterStageDefinition stage:
                        _floodDisasterService.Handle(stage);
                        break;
                    case LowerWaterLevelsFloodDisasterStageDefinition stage:
                        _floodDisasterService.Handle(stage);
                        break;
                    case SpawnHivesLocustDisasterStageDefinition stage:
                        _locustDisasterService.Handle(stage);
                        break;
                    case WaveLocustDisasterStageDefinition stage:
                        _locustDisasterService.Handle(stage);
                        break;
                    case InfectTribeDisasterStageDefinition plagueInfectTribeStageDefinition:
                        _plagueDisasterService.Handle(plagueInfectTribeStageDefinition);
                        break;
                    default:
                        // Any stage type not listed here stops the tick with an exception.
                        throw new ArgumentException($"Handling {stageDefinition.Type} stage {stageDefinition.GetType()} is not supported");
                }

                // Start and current round are both this round, so the new stage reports its full
                // duration as time left and progress 0.
                _currentDisasterStage = new DisasterStage(stageDefinition, tick.Round, tick.Round);
                OnDisasterStageChangedHandler?.Invoke(_currentDisasterStage);

                // A zero-duration stage is announced to listeners but not kept, so it is not
                // ticked and CurrentStage does not report it.
                if (stageDefinition.Duration == 0)
                {
                    _currentDisasterStage = null;
                }
            }

            // A stage created this round is ticked right away; its first OnChanged still shows its
            // full duration left.
            _currentDisasterStage?.Tick(tick);

            if (_weatherSchedule.TryGetValue(tick.Round, out var weatherAction))
            {
                weatherAction();
            }
        }

        public event DisasterTriggeredHandler OnDisasterTriggered;
        public event DisasterEndedHandler OnDisasterEnded;
        public event DisasterStateChangedHandler OnDisasterStateChangedHandler;
        public event DisasterStageChangedHandler OnDisasterStageChangedHandler;

        public Optional<DisasterType> CurrentDisaster => GetDisasterAt(_tickService.Tick.Round);

        public Optional<DisasterType> GetDisasterAt(int round)
        {
            // Rounds down to a multiple of 120 before the lookup. For a disaster from 120 to 360,
            // round 359 becomes 240 and is found, while round 360 is not.
            round -= round % 120;
            return _disastersGroupedByRound.TryGetValue(round, out var value)
                ? value
                : Optional.Empty<DisasterType>();
        }

        /// <summary>
        /// Needs an exact tick match; a tick inside the disaster but not at its end returns false.
        /// </summary>
        public bool DisasterEndsAt(DisasterType type, int tick) =>
            _disastersGroupedByEndValue.TryGetValue(tick, out var disaster)
            && disaster.DisasterType == type;

        public bool DisasterStartsAt(DisasterType type, int tick) =>
            _disastersGroupedByStartValue.TryGetValue(tick, out var disaster)
            && disaster.DisasterType == type;

        /// <summary>
        /// Empty between stages, because _currentDisasterStage is null then.
        /// </summary>
        public Optional<IDisasterStage> CurrentStage => Optional.Of<IDisasterStage>(_currentDisasterStage);

        /// <summary>
        /// Pairs each type with its start tick. Dictionary enumeration order is unspecified, so
        /// callers should not rely on the order.
        /// </summary>
        public IEnumerable<Tuple<DisasterType, int>> DisasterStartTicks =>
            _disastersGroupedByStartValue.Select(pair => Tuple.Create(pair.Value.DisasterType, pair.Key));

        public IEnumerable<Tuple<DisasterType, int>> DisasterEndTicks =>
            _disastersGroupedByEndValue.Select(pair => Tuple.Create(pair.Value.DisasterType, pair.Key));

        /// <summary>
        /// Persistence restores the tick without replaying Tick, so the active stage and the
        /// disaster-active state are rebuilt from the timeline here. OnDisasterTriggered is not
        /// raised again.
        /// </summary>
        public void OnLoaded()
        {
            SetCurrentDisasterStage();
            TriggerOnDisasterStateChangedEvent();
        }

        private void SetCurrentDisasterStage()
        {
            var currentTick = _tickService.Tick.Round;
            _currentDisasterStage = null;
            foreach (var (stageStart, stageDefinition) in _stages)
            {
                // Half-open window [start, start + duration), so zero-duration stages never match;
                // the first match wins.
                if (currentTick >= stageStart && currentTick < stageStart + stageDefinition.Duration)
                {
                    // Uses the stage's real start, so a stage starting at 240 with duration 240,
                    // loaded at 300, shows 180 left and progress 0.25.
                    _currentDisasterStage = new DisasterStage(stageDefinition, stageStart, currentTick);
                    OnDisasterStageChangedHandler?.Invoke(_currentDisasterStage);
                    break;
                }
            }
        }

        private void TriggerOnDisasterStateChangedEvent()
        {
            if (CurrentDisaster.IsPresent)
            {
                // Only marks the current disaster active for listeners; nothing marks a disaster
                // inactive here.
                OnDisasterStateChangedHandler?.Invoke(CurrentDisaster.Value, true);
            }
        }
    }

    /// <summary>
    /// Keeps time-left and progress values for one running stage, recomputed from the current round
    /// each time it is ticked.
    /// </summary>
    public class DisasterStage : IDisasterStage, Time.ITickable
    {
        public IDisasterStageDefinition Definition { get; }
        public int ActiveTimeLeft { get; private set; }
        public float Progress { get; private set; }

        private readonly int _startAtTick;

        public DisasterStage(IDisasterStageDefinition definition, int startAtTick, int currentTick)
        {
            _startAtTick = startAtTick;
            Definition = definition;
            UpdateActiveTimeLeft(currentTick);
        }

        /// <summary>
        /// Recomputes from the absolute round instead of counting down, so a missed tick cannot
        /// leave the values behind.
        /// </summary>
        public void Tick(Tick tick)
        {
            var round = tick.Round;
            UpdateActiveTimeLeft(round);
            OnChanged?.Invoke(this);
        }

        private void UpdateActiveTimeLeft(int currentTick)
        {
            // With duration 240, start 240 and round 360, time left is 120 and progress is 0.5.
            // Both reach 0 and 1 at the stage's final round boundary.
            ActiveTimeLeft = Definition.Duration - currentTick + _startAtTick;
            Progress = (currentTick - _startAtTick) / (float) Definition.Duration;
        }

        public event DisasterStageModelChangedHandler OnChanged;
    }

    /// <summary>
    /// Maps disaster types to text keys, timeline markers and audio names; SecondEclipse shares
    /// every eclipse mapping.
    /// </summary>
    public static class DisasterIdExtensions
    {
        public static LocaKey ToNameLocaKey(this DisasterType disasterType)
        {
            // The key embeds the enum member's name, so Flood gives "disasters.Flood.name" in the
            // disasters table. Renaming an enum member changes the key.
            return new LocaKey(TableReferenceId.Disasters, $"disasters.{disasterType}.name");
        }

        public static LocaKey ToDescriptionLocaKey(this DisasterType disasterType)
        {
            return new LocaKey(TableReferenceId.Disasters, $"disasters.{disasterType}.description");
        }

        public static TimelineDayEntrySpecial ToTimelineDayEntrySpecial(this DisasterType disasterType)
        {
            // Any value not listed throws instead of returning a default marker.
            return disasterType switch
            {
                DisasterType.Eclipse => TimelineDayEntrySpecial.EclipseDisaster,
                DisasterType.Flood => TimelineDayEntrySpecial.FloodDisaster,
                DisasterType.Locust => TimelineDayEntrySpecial.LocustDisaster,
                DisasterType.Cataclysm => TimelineDayEntrySpecial.CataclysmDisaster,
                DisasterType.SecondEclipse => TimelineDayEntrySpecial.EclipseDisaster,
                DisasterType.Plague => TimelineDayEntrySpecial.PlagueDisaster,
                _ => throw new ArgumentOutOfRangeException(nameof(disasterType), disasterType, null)
            };
        }

        public static Audio.Fabric.FabricGlobalSwitchName? ToGlobalSwitchName(this DisasterType disasterType)
        {
            // The return type is nullable, yet every listed type returns a switch value and any
            // other value throws.
            return disasterType switch
            {
                DisasterType.Eclipse => Audio.Fabric.FabricGlobalSwitchName.Disasters_Eclipse,
                DisasterType.Flood => Audio.Fabric.FabricGlobalSwitchName.Disasters_Flood,
                DisasterType.Locust => Audio.Fabric.FabricGlobalSwitchName.Disasters_Locust,
                DisasterType.Cataclysm => Audio.Fabric.FabricGlobalSwitchName.Disasters_Cataclysm,
                DisasterType.SecondEclipse => Audio.Fabric.FabricGlobalSwitchName.Disasters_Eclipse,
                DisasterType.Plague => Audio.Fabric.FabricGlobalSwitchName.Disasters_Plague,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public static Audio.Fabric.FabricEventName ToFabricEventName(this DisasterType disasterType)
        {
            // Uses the same mapping as the global switch. Both eclipse types share one
            // notification event, and any other value throws.
            return disasterType switch
            {
                DisasterType.Eclipse => Audio.Fabric.FabricEventName.UI_Notifications_Eclipse,
                DisasterType.Flood => Audio.Fabric.FabricEventName.UI_Notifications_Flood,
                DisasterType.Locust => Audio.Fabric.FabricEventName.UI_Notifications_Locust,
                DisasterType.Cataclysm => Audio.Fabric.FabricEventName.UI_Notifications_Cataclysm,
                DisasterType.SecondEclipse => Audio.Fabric.FabricEventName.UI_Notifications_Eclipse,
                DisasterType.Plague => Audio.Fabric.FabricEventName.UI_Notifications_Plague,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
