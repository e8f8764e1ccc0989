/*
 * Advances the whole simulation by one tick. DoTick clears modification property values, reads the
 * current Tick from the tick service and passes it through a fixed sequence of buildings, agents,
 * animals, caravans and tribe-wide services, then completes the tick. Each step runs inside
 * Measure, which times it with one shared stopwatch, catches and logs its exceptions so that a
 * failing subsystem does not stop the rest, and adds its elapsed time to a per-name total. On
 * every round divisible by 100, PrintStats logs the five costliest steps and resets the totals.
 * StartMap and StartMapAsync only delegate to the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ModestTree;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.AgentBehaviour.StopAgentInteractions;
using RALVALOR.Core.Achievements.Unlocking;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.FX;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
using RALVALOR.Core.Models.Messages.Events.Types.Triggered;
using RALVALOR.Core.Models.Messages.Notifications;
using RALVALOR.Core.Models.Messages.Notifications.Types.Regular;
using RALVALOR.Core.Models.Messages.Notifications.Types.Triggered;
using RALVALOR.Core.Models.Cohesion;
using RALVALOR.Core.Models.Death;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual;
using RALVALOR.Core.Models.Philosophies;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceDeduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Timeline;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Models.Tribe.Growth;
using RALVALOR.Core.Models.Tribe.InfluenceGain;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.CrashReporting;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core
{
    public class WorldService : IWorldService
    {
        private readonly IMap _map;
        private readonly IActService _actService;
        private readonly IAgentService _agentService;
        private readonly IAgentStatsService _agentStatsService;
        private readonly IAgentInteractionService _agentInteractionService;
        private readonly ITribeGrowthService _tribeGrowthService;
        private readonly ITribeDiscontentService _tribeDiscontentService;
        private readonly ITribeRiotService _tribeRiotService;
        private readonly ITribeFearService _tribeFearService;
        private readonly ITribePanicService _tribePanicService;
        private readonly IGameStatsService _gameStatsService;
        private readonly IPhilosophyService _philosophyService;
        private readonly IGameService _gameService;
        private readonly IRegularEventService _regularEventService;
        private readonly IAnimalService _animalService;
        private readonly ITileService _tileService;
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IBuildingService _buildingService;
        private readonly IMedicineDistributionService _medicineDistributionService;
        private readonly IJourneyService _journeyService;
        private readonly ITickService _tickService;
        private readonly IInfluenceGainService _influenceGainService;
        private readonly IPerkService _perkService;
        private readonly IAgentPerkService _agentPerkService;
        private readonly ILightService _lightService;
        private readonly ISunlightService _sunlightService;
        private readonly ITriggeredEventService _triggeredEventService;
        private readonly IDisasterService _disasterService;
        private readonly ITimelineService _timelineService;
        private readonly IShadowFogService _shadowFogService;
        private readonly IShadowTentacleService _shadowTentacleService;
        private readonly ILightningService _lightningService;
        private readonly INotificationService _notificationService;
        private readonly ITriggeredNotificationService _triggeredNotificationService;
        private readonly IRegularNotificationService _regularNotificationService;
        private readonly INightHornAutomationService _nightHornAutomationService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly ICaravanService _caravanService;
        private readonly IDeathService _deathService;
        private readonly ICohesionService _cohesionService;
        private readonly IFactionService _factionService;
        private readonly IInnerConflictService _innerConflictService;
        private readonly IResourceDeductionOverTimeService _resourceDeductionOverTimeService;
        private readonly ITwiceBornService _twiceBornService;
        private readonly IUnlockAchievementsService _unlockAchievementsService;
        private readonly IScheduledEventService _scheduledEventService;
        private readonly IQuadrantService _quadrantService;
        private readonly WeirdPerkService _weirdPerkService;
        private readonly IStopInteractionsService _stopInteractionsService;
        private readonly IMonumentService _monumentService;

        /// <summary>
        /// Keeps failure pressure per agent id for the per-agent RunWithCatch. Its ShouldThrottle
        /// answer is passed to LogException along with the exception.
        /// </summary>
        private readonly Throttle _agentExceptionReportingThrottle = new Throttle();
        /// <summary>
        /// Shared by every Measure call and reset on entry. Steps must therefore not be nested
        /// inside one another, or the outer step's timing would be overwritten.
        /// </summary>
        private readonly Stopwatch _measureStopwatch = new Stopwatch();
        /// <summary>
        /// Accumulated Stopwatch ticks per step name since the last PrintStats. Entries are keyed
        /// by the name given to Measure, so two steps sharing a name are summed together; the two
        /// animal steps use distinct suffixes to stay apart.
        /// </summary>
        private readonly IDictionary<string, long> _stats = new Dictionary<string, long>();

        /// <summary>
        /// Called by the dependency injection container and only stores the references it is given.
        /// </summary>
        [Inject]
        public WorldService(
            IMap map,
            IActService actService,
            IAgentService agentService,
            IAgentStatsService agentStatsService,
            IAgentInteractionService agentInteractionService,
            ITribeGrowthService tribeGrowthService,
            ITribeDiscontentService tribeDiscontentService,
            ITribeRiotService tribeRiotService,
            ITribeFearService tribeFearService,
            ITribePanicService tribePanicService,
            IGameStatsService gameStatsService,
            IPhilosophyService philosophyService,
            IGameService gameService,
            IAnimalService animalService,
            ITileService tileService,
            ITileExplorationService tileExplorationService,
            IBuildingService buildingService,
            IMedicineDistributionService medicineDistributionService,
            IJourneyService journeyService,
            ITickService tickService,
            IInfluenceGainService influenceGainService,
            IPerkService perkService,
            IAgentPerkService agentPerkService,
            IRegularEventService regularEventService,
            ITriggeredEventService triggeredEventService,
            IDisasterService disasterService,
            ITimelineService timelineService,
            ILightService lightService,
            ISunlightService sunlightService,
            IShadowFogService shadowFogService,
            IShadowTentacleService shadowTentacleService,
            ILightningService lightningService,
            INotificationService notificationService,
            ITriggeredNotificationService triggeredNotificationService,
            IRegularNotificationService regularNotificationService,
            INightHornAutomationService nightHornAutomationService,
            IResourceAccountService resourceAccountService,
            ICaravanService caravanService,
            IWeatherService weatherService,
            IDeathService deathService,
            ICohesionService cohesionService,
            IFactionService factionService,
            IInnerConflictService innerConflictService,
            IResourceDeductionOverTimeService resourceDeductionOverTimeService,
            ITwiceBornService twiceBornService,
            IUnlockAchievementsService unlockAchievementsService,
            IScheduledEventService scheduledEventService,
            IQuadrantService quadrantService,
            WeirdPerkService weirdPerkService,
            IStopInteractionsService stopInteractionsService,
            IMonumentService monumentService
        )
        {
            _map = map;
            _agentService = agentService;
            _agentStatsService = agentStatsService;
            _agentInteractionService = agentInteractionService;
            _tribeGrowthService = tribeGrowthService;
            _tribeDiscontentService = tribeDiscontentService;
            _tribeRiotService = tribeRiotService;
            _tribeFearService = tribeFearService;
            _tribePanicService = tribePanicService;
            _gameStatsService = gameStatsService;
            _philosophyService = philosophyService;
            _gameService = gameService;
            _regularEventService = regularEventService;
            _triggeredEventService = triggeredEventService;
            _disasterService = disasterService;
            _timelineService = timelineService;
            _animalService = animalService;
            _tileService = tileService;
            _tileExplorationService = tileExplorationService;
            _buildingService = buildingService;
            _medicineDistributionService = medicineDistributionService;
            _journeyService = journeyService;
            _tickService = tickService;
            _influenceGainService = influenceGainService;
            _perkService = perkService;
            _agentPerkService = agentPerkService;
            _lightService = lightService;
            _sunlightService = sunlightService;
            _shadowFogService = shadowFogService;
            _shadowTentacleService = shadowTentacleService;
            _lightningService = lightningService;
            _notificationService = notificationService;
            _triggeredNotificationService = triggeredNotificationService;
            _regularNotificationService = regularNotificationService;
            _nightHornAutomationService = nightHornAutomationService;
            _actService = actService;
            _resourceAccountService = resourceAccountService;
            _caravanService = caravanService;
            _deathService = deathService;
            _cohesionService = cohesionService;
            _factionService = factionService;
            _innerConflictService = innerConflictService;
            _resourceDeductionOverTimeService = resourceDeductionOverTimeService;
            _twiceBornService = twiceBornService;
            _unlockAchievementsService = unlockAchievementsService;
            _scheduledEventService = scheduledEventService;
            _monumentService = monumentService;
            _quadrantService = quadrantService;
            _weirdPerkService = weirdPerkService;
            _stopInteractionsService = stopInteractionsService;
        }

        public void StartMap()
        {
            // Runs the map start to completion within this one call by draining the enumerator.
            // Values it yields are skipped rather than waited on.
            StartMapAsync().IterateAll();
        }

        public IEnumerator StartMapAsync()
        {
            // Returns the map's enumerator without advancing it, so a caller can step it over time
            // instead.
            return _map.StartAsync();
        }

        public void DoTick()
        {
            // Runs before any step below reads anything, so whatever it clears is cleared once per
            // tick, ahead of all subsystems.
            ModificationPropertyValueClearing.Clear();

            // This one Tick instance is captured by every closure below and completed only at the
            // end. Every step therefore works against the same round.
            Tick tick = _tickService.Tick;

            // Timeline and acts tick before buildings and agents, so any state they change this
            // tick is already visible to those later steps.
            Measure(nameof(_timelineService), () => { _timelineService.Tick(tick); });
            Measure(nameof(_actService), () => { _actService.Tick(tick); });

            Measure(nameof(_buildingService), () =>
            {
                // Each building ticks inside its own ModificationsContext. Only the whole step is
                // caught, so an exception in one building ends the building loop for this tick;
                // the other steps still run.
                _buildingService.ForEach(building => building.ModificationsContext.Run(() => building.Tick(tick)));
            });

            // Sunlight, light, disasters, night horn and tiles tick after the buildings and before
            // the agents, so agents read their state for this tick.
            Measure(nameof(_sunlightService), () => { _sunlightService.Tick(tick); });
            Measure(nameof(_lightService), () => { _lightService.Tick(tick); });
            Measure(nameof(_disasterService), () => { _disasterService.Tick(tick); });
            Measure(nameof(_nightHornAutomationService), () => { _nightHornAutomationService.Tick(tick); });
            Measure(nameof(_tileService), () => { _tileService.Tick(tick); });

            Measure(nameof(_agentService), () =>
            {
                _agentService.ForEach(agent =>
                {
                    // Stores the agent id under MDCKey.AgentId before that agent's work. It is
                    // overwritten for each agent and removed once after the loop.
                    MDC.Put(MDCKey.AgentId, agent.Id);

                    // Each agent has its own try/catch, so a failing agent is logged and the
                    // remaining agents still tick. The throttle is keyed by agent id and told the
                    // current round.
                    RunWithCatch(
                        () =>
                        {
                            agent.ModificationsContext.Run(() =>
                            {
                                // Property caches are cleared before any need or trait ticks, so
                                // the reads that follow within this agent's context start from
                                // fresh values.
                                agent.ClearPropertyCaches();
                                // Needs, traits, movement, discontent, fear, behaviour, medicine,
                                // opinions, disappearance and production tick in this fixed order
                                // for each agent. Later calls see what earlier ones changed in the
                                // same tick.
                                agent.Needs.Sleep.Tick(tick);
                                agent.Needs.Food.Tick(tick);
                                agent.Needs.Social.Tick(tick);
                                agent.Needs.Spiritual.Tick(tick);
                                agent.BasicTraits.Tick(tick);
                                agent.TickMovement();
                                agent.Discontent.Tick(tick);
                                agent.Fear.Tick(tick);
                                agent.Behaviour.Tick(tick);
                                agent.MedicineAutoConsumption.Tick(tick);
                                agent.Opinions.Tick(tick);
                                agent.RandomDisappearance.Tick(tick);
                                agent.UpdateResourceProduction(tick);
                            });
                        },
                        _agentExceptionReportingThrottle,
                        agent.Id,
                        tick
                    );
                }, true);

                // Removed after the loop so that the last agent's id is not left set while the
                // later steps run.
                MDC.Remove(MDCKey.AgentId);
                // Runs after every agent has ticked and outside the per-agent catch.
                _agentService.Commit();
            });

            // Agent stats and tile exploration tick after all agents, so they see agent state from
            // this tick.
            Measure(nameof(_agentStatsService), () => _agentStatsService.Tick(tick));
            Measure(nameof(_tileExplorationService), () => { _tileExplorationService.Tick(tick); });

            Measure(nameof(_animalService) + "-Animals", () =>
            {
                // There is no catch per animal, so an exception stops the remaining animals for
                // this tick. The herds step still runs because it is a separate Measure.
                foreach (var animal in _animalService.Animals)
                {
                    animal.TickMovement();
                    animal.Behaviour.Tick(tick);
                }
            });

            Measure(nameof(_animalService) + "-Herds", () =>
            {
                // Herds tick after every individual animal has moved and acted.
                foreach (var herd in _animalService.Herds)
                {
                    herd.Tick(tick);
                }
            });

            Measure(nameof(_medicineDistributionService), () =>
            {
                // Each medicine distribution ticks in turn. A failure ends this loop only.
                foreach (var distribution in _medicineDistributionService.Distributions)
                {
                    distribution.Tick(tick);
                }
            });

            // Tribe-level discontent, growth, fear, panic, riot and influence each tick through
            // their service's single object, after every agent has ticked in this round.
            Measure(nameof(_tribeDiscontentService), () => _tribeDiscontentService.Discontent.Tick(tick));
            Measure(nameof(_tribeGrowthService), () => _tribeGrowthService.Growth.Tick(tick));
            Measure(nameof(_tribeFearService), () => _tribeFearService.Fear.Tick(tick));
            Measure(nameof(_tribePanicService), () => _tribePanicService.Panic.Tick(tick));
            Measure(nameof(_tribeRiotService), () => _tribeRiotService.Riot.Tick(tick));
            Measure(nameof(_influenceGainService), () => _influenceGainService.InfluenceGain.Tick(tick));
            Measure(nameof(_agentInteractionService), () => _agentInteractionService.Tick(tick));
            Measure(nameof(_philosophyService), () => _philosophyService.Tick(tick));
            // Regular, triggered and scheduled events tick before the three notification services,
            // so notifications tick after any events raised this tick.
            Measure(nameof(_regularEventService), () => _regularEventService.Tick(tick));
            Measure(nameof(_triggeredEventService), () => _triggeredEventService.Tick(tick));
            Measure(nameof(_scheduledEventService), () => _scheduledEventService.Tick(tick));
            Measure(nameof(_notificationService), () => _notificationService.Tick(tick));
            Measure(nameof(_triggeredNotificationService), () => _triggeredNotificationService.Tick(tick));
            Measure(nameof(_regularNotificationService), () => _regularNotificationService.Tick(tick));
            Measure(nameof(_journeyService), () => { _journeyService.Tick(tick); });
            // Shadow fog, shadow tentacles and lightning tick late in the sequence, after agents
            // and events.
            Measure(nameof(_shadowFogService), () => _shadowFogService.Tick(tick));
            Measure(nameof(_shadowTentacleService), () => _shadowTentacleService.Tick(tick));
            Measure(nameof(_lightningService), () => _lightningService.Tick(tick));
            // Tribe perks tick before agent perks, and both run before interactions are stopped.
            Measure(nameof(_perkService), () => { _perkService.Tick(tick); });
            Measure(nameof(_agentPerkService), () => { _agentPerkService.Tick(tick); });
            Measure(nameof(_stopInteractionsService), () => _stopInteractionsService.Tick(tick));

            // Game stats tick after the perk, event and tribe steps above.
            Measure(nameof(_gameStatsService), () => _gameStatsService.Tick(tick));

            Measure(nameof(_resourceAccountService), () =>
            {
                // Each resource account ticks on its own. An exception stops the remaining
                // accounts but not the next step.
                foreach (var account in _resourceAccountService.Accounts)
                {
                    account.Tick(tick);
                }
            });

            Measure(nameof(_caravanService), () =>
            {
                // Called before Caravans is enumerated, so the collection being looped is settled
                // before iteration starts.
                _caravanService.ReleaseRemovedCaravans();

                foreach (var caravan in _caravanService.Caravans)
                {
                    // Each caravan ticks its own state, then its movement, then its behaviour.
                    caravan.Tick(tick);
                    caravan.TickMovement();
                    caravan.Behaviour.Tick(tick);
                }
            });

            // Death, cohesion, factions and inner conflict each tick as a separate step, so a
            // failure in one does not skip the others.
            Measure(nameof(_deathService), () => _deathService.Tick(tick));
            Measure(nameof(_cohesionService), () => { _cohesionService.Tick(tick); });
            Measure(nameof(_factionService), () => { _factionService.Tick(tick); });
            Measure(nameof(_innerConflictService), () => { _innerConflictService.Tick(tick); });

            // Resource deduction, twice-born and achievement unlocking follow, each timed and
            // caught separately.
            Measure(nameof(_resourceDeductionOverTimeService), () => { _resourceDeductionOverTimeService.Tick(tick); });
            Measure(nameof(_twiceBornService), () => { _twiceBornService.Tick(tick); });
            Measure(nameof(_unlockAchievementsService), () => { _unlockAchievementsService.Tick(tick); });

            Measure(nameof(_quadrantService), () =>
            {
                // Only each quadrant's Immigration object is ticked here.
                _quadrantService.Quadrants.Select(it => it.Immigration).ForEach(immigration =>
                {
                    immigration.Tick(tick);
                });
            });

            // Monument and the perk service held as a concrete class tick just before the win
            // check.
            Measure(nameof(_monumentService), () => _monumentService.Tick(tick));
            Measure(nameof(_weirdPerkService), () => _weirdPerkService.Tick(tick));

            // The win check runs after every other subsystem, so it sees the final state of this
            // tick.
            Measure(nameof(_gameService), () => { _gameService.CheckWinCondition(tick); });

            // Reached even when steps fail, because Measure catches their exceptions. The tick is
            // completed only after all the work above.
            _tickService.Tick.CompleteTick();

            // Reports on every round divisible by 100, for example rounds 100 and 200. Round 0
            // also qualifies, since 0 % 100 is 0.
            if (tick.Round % 100 == 0)
            {
                PrintStats();
            }
        }

        /// <summary>
        /// Times one step, warns when the step takes 100 ms or more, or every time when
        /// alwaysLogTime is set, and adds its ticks to _stats. Every call in DoTick passes only a
        /// name and an action.
        /// </summary>
        private void Measure(string name, Action action, bool alwaysLogTime = false)
        {
            _measureStopwatch.Reset();
            _measureStopwatch.Start();

            // Exceptions are caught inside the timed region, so a step that fails still records
            // its time.
            RunWithCatch(action);

            _measureStopwatch.Stop();

            if (alwaysLogTime || _measureStopwatch.ElapsedMilliseconds >= 100)
            {
                // Below 1 ms, ElapsedMilliseconds is 0, so raw Stopwatch ticks are printed
                // instead. Given the 100 ms threshold, this branch is reached only through
                // alwaysLogTime.
                string elapsed = _measureStopwatch.ElapsedMilliseconds > 0
                    ? $"{_measureStopwatch.ElapsedMilliseconds}ms"
                    : $"{_measureStopwatch.ElapsedTicks} ticks";

                Logger.LogWarning($"{name} took {elapsed}");
            }

            // The first time a name appears it seeds the entry. Later calls add to it, because +=
            // on a missing key would throw KeyNotFoundException.
            if (!_stats.ContainsKey(name))
            {
                _stats[name] = _measureStopwatch.ElapsedTicks;
                return;
            }

            _stats[name] += _measureStopwatch.ElapsedTicks;
        }

        /// <summary>
        /// Logs and swallows any exception, so the caller carries on with its next step.
        /// </summary>
        private void RunWithCatch(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        /// <summary>
        /// A success lowers the subject's pressure. On failure, ShouldThrottle is asked before
        /// IncreasePressure, so the decision for this failure rests on earlier failures only.
        /// </summary>
        private void RunWithCatch(Action action, Throttle throttle, int subjectId, Tick tick)
        {
            try
            {
                action.Invoke();
                throttle.DecreasePressure(subjectId);
            }
            catch (Exception e)
            {
                bool throttled = throttle.ShouldThrottle(subjectId, tick.Round);
                Logger.LogException(e, throttled);
                throttle.IncreasePressure(subjectId);
            }
        }

        /// <summary>
        /// Logs the step names with the five largest tick totals, each as a share of the total and
        /// in milliseconds, then clears _stats for the next period.
        /// </summary>
        private void PrintStats()
        {
            const int count = 5;
            // Float totals make Value / total a fraction for the P format, so 0.25 prints as 25
            // percent. If _stats is empty, no lines are produced and the header shows 0.0.
            float total = _stats.Values.Sum();
            float frequency = Stopwatch.Frequency;

            string lines = _stats
                .OrderByDescending(pair => pair.Value)
                .Select(pair => $"{pair.Key}: {pair.Value / total:P} ({pair.Value / frequency * 10:0.0}ms)")
                .Take(count)
                .Join("\n");

            // Sums the same five largest values, so the header gives the cost of the listed steps
            // only, not of every step.
            float worstCount = _stats.Select(pair => pair.Value).OrderByDescending(value => value).Take(count).Sum();

            Logger.LogDebug($"Top {count} took {worstCount / frequency * 10:0.0}ms / Tick:\n{lines}");
            _stats.Clear();
        }

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(WorldService));
    }
}
