/*
 * Registers the scene's game-model services, repositories, factories and initializers with a
 * Zenject container, each as one shared instance. Zenject calls InstallBindings, which only
 * records bindings. No object is built here: instances are created later, when something resolves
 * them, and their constructor arguments are filled from these same bindings. Most types use
 * BindInterfacesAndSelfTo, so a consumer can ask for the concrete class or any interface it
 * implements and get the same object. A few bindings expose only an interface or only the class.
 * The auto-play binding is picked from a game setting at the moment this installer runs.
 */
using RALVALOR.Core.Achievements.Unlocking;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.AgentBehaviour.StopAgentInteractions;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.AutoPlay;
using RALVALOR.Core.Balancings.Agents.AutoResourceProduction;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Camera;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Insanity;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Agents.Sickness;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Cohesion;
using RALVALOR.Core.Models.CutScenes.Intro;
using RALVALOR.Core.Models.Death;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Disasters.Definitions.Flood;
using RALVALOR.Core.Models.Disasters.Definitions.Locust;
using RALVALOR.Core.Models.Disasters.Definitions.Plague;
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.FX;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.GlobalFireControl;
using RALVALOR.Core.Models.GlobalShouldKillLocustHivesControl;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.InnerConflict.Definitions;
using RALVALOR.Core.Models.InnerConflict.Interactions;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Locust.Selection;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.MacroTiles;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
using RALVALOR.Core.Models.Messages.Events.Types.Triggered;
using RALVALOR.Core.Models.Messages.Notifications;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Messages.Notifications.Types.Regular;
using RALVALOR.Core.Models.Messages.Notifications.Types.Triggered;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual;
using RALVALOR.Core.Models.Philosophies;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Quadrants.Destruction;
using RALVALOR.Core.Models.Quadrants.Focusing;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Models.ResourceDeduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.Run;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade;
using RALVALOR.Core.Models.StartingChoices;
using RALVALOR.Core.Models.StayOutOfWater;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Models.Timeline;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Models.Tribe.InfluenceGain;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Autosave;
using RALVALOR.Core.Telemetry;
using RALVALOR.Core.Time;
using RALVALOR.Core.UI;
using RALVALOR.Core.Util.CrashReporting;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Models.Tribe.Growth;
using Zenject;

namespace RALVALOR.Core.Installers
{
    /// <summary>
    /// Deriving from Installer&lt;ModelInstaller&gt; gives the class Zenject's static Install
    /// method and an injected Container to register into. InstallBindings runs when the installer
    /// is installed into a container. Every AsSingle binding below is scoped to that container, so
    /// each container this installer fills gets its own set of instances rather than sharing them
    /// with another container.
    /// </summary>
    public class ModelInstaller : Installer<ModelInstaller>
    {
        /// <summary>
        /// All bindings are registered before any resolving happens. A constructor that asks for a
        /// type listed further down, or in another group, therefore still resolves, and the order
        /// of lines does not decide which object is built first. Binding the same type twice, or
        /// binding two types that share an interface, leaves a single-value request for that
        /// interface with more than one match. Zenject reports that as an error when the request is
        /// resolved, not when the binding is added, so duplicates show up only at run time.
        /// </summary>
        public override void InstallBindings()
        {
            // BindInterfacesAndSelfTo also exposes Zenject's lifecycle interfaces. If this class
            // implements IDisposable, IInitializable or ITickable, the container's managers find
            // it through this binding and call it without any extra registration. The same holds
            // for every other BindInterfacesAndSelfTo line in this method.
            Container.BindInterfacesAndSelfTo<StaticModelDisposer>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<SceneDisposable>().AsSingle();

            // Each binding here yields one instance per container. Whatever state RandomRepository
            // or RandomService holds is therefore shared by every consumer that injects the class
            // or one of its interfaces, not copied per consumer.
            Container.BindInterfacesAndSelfTo<RandomRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<RandomService>().AsSingle();

            // A repository and its service are registered as two separate bindings, and neither
            // line creates or wires the other. If a repository line is removed while some
            // constructor still asks for it, the error appears only when that constructor is first
            // resolved, not while this method runs.
            Container.BindInterfacesAndSelfTo<TickRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<TickService>().AsSingle();

            Container.BindInterfacesAndSelfTo<MapShapeRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<MapShapeService>().AsSingle();

            Container.BindInterfacesAndSelfTo<SectorRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<SectorService>().AsSingle();

            Container.BindInterfacesAndSelfTo<SectorExplorationRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<SectorExplorationService>().AsSingle();

            // QuadrantRepository is listed after the two quadrant services, and
            // QuadrantDestructionInitializer comes last. Where a line sits inside this method has
            // no effect on whether a constructor dependency resolves, so this placement is
            // harmless.
            Container.BindInterfacesAndSelfTo<QuadrantService>().AsSingle();
            Container.BindInterfacesAndSelfTo<CurrentQuadrantService>().AsSingle();
            Container.BindInterfacesAndSelfTo<QuadrantRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<QuadrantDestructionInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<ActService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ActPerkService>().AsSingle();
            // Like the other classes named Initializer in this method, this one takes part in
            // startup only if it implements a Zenject lifecycle interface. Because
            // BindInterfacesAndSelfTo exposes that interface, Zenject can find the class with no
            // separate binding to IInitializable.
            Container.BindInterfacesAndSelfTo<CurrentActUIInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<UIElementService>().AsSingle();
            Container.BindInterfacesAndSelfTo<UIHighlightService>().AsSingle();

            Container.BindInterfacesAndSelfTo<SelectedAgentUiInitializer>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<MapModeService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ToggleLightingMapModeOnBuildingSelectedInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<ResourceAccountService>().AsSingle();
            // Binding the factory AsSingle means every consumer that creates tiles through it uses
            // one shared factory object. The tiles it produces are not instances of this binding
            // and are not managed by the container through it.
            Container.BindInterfacesAndSelfTo<TileFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<TileRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<TileService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MacroTileService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MacroTileRepository>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<AgentRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<AgentService>().AsSingle();
            Container.BindInterfacesAndSelfTo<AgentPersistenceService>().AsSingle();
            // AgentFactory is listed after AgentRepository and AgentService. That placement does
            // not matter: all three are resolvable however the agent classes depend on one
            // another, as long as those dependencies do not form a constructor cycle.
            Container.BindInterfacesAndSelfTo<AgentFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<AgentSicknessService>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<JourneyService>().AsSingle();
            Container.BindInterfacesAndSelfTo<JourneyExplorerDiedPerkInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<SpiritualUpgradesService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SpiritualPointsInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<SpiritualUpgradeTreeRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<MedicineDistributionService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MedicineDistributionRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<MedicineCollectionService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MedicineCollectionRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<RitualService>().AsSingle();
            Container.BindInterfacesAndSelfTo<RitualRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<EclipseRitualService>().AsSingle();
            Container.BindInterfacesAndSelfTo<EclipseRitualRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<EclipseRitualConcludedPerkInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<SelectedJourneyService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedJourneyUiInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<CaravanService>().AsSingle();
            Container.BindInterfacesAndSelfTo<CaravanFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<CaravanRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedCaravanService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TradeRouteService>().AsSingle();
            Container.BindInterfacesAndSelfTo<TradeRouteRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedTradeRouteService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedTradeRouteUIInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<TradeRouteFactory>().AsSingle();

            // The building group places the repository, service, factory, selection service and
            // two initializers side by side. Each is a separate single instance, so selection
            // state held in SelectedBuildingService is the same object for every class that
            // injects it.
            Container.BindInterfacesAndSelfTo<BuildingRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedBuildingService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedBuildingMarkWorkersInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedBuildingUiInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<SelectedBuildingAreaService>().AsSingle();

            Container.BindInterfacesAndSelfTo<SunlightService>().AsSingle();
            Container.BindInterfacesAndSelfTo<FireLightClusterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LightService>().AsSingle();

            Container.BindInterfacesAndSelfTo<SelectedAgentService>().AsSingle();
            Container.BindInterfacesAndSelfTo<AgentStatsService>().AsSingle();

            Container.BindInterfacesAndSelfTo<AgentInteractionService>().AsSingle();
            Container.BindInterfacesAndSelfTo<StopInteractionsService>().AsSingle();
            Container.BindInterfacesAndSelfTo<StopInteractionsRepository>().AsSingle();
    
            Container.BindInterfacesAndSelfTo<AgentResourceAutoProductionService>().AsSingle();

            Container.BindInterfacesAndSelfTo<AnimalRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<AnimalService>().AsSingle();

            Container.BindInterfacesAndSelfTo<GameService>().AsSingle();
            Container.BindInterfacesAndSelfTo<GameInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<TierService>().AsSingle();
            Container.BindInterfacesAndSelfTo<TierRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<BuildingUpgradeService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingUpgradeRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingPersistenceService>().AsSingle();

            Container.BindInterfacesAndSelfTo<ToleranceService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ToleranceRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<ToleranceResetModifierInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<StabilityService>().AsSingle();
            Container.BindInterfacesAndSelfTo<StabilityRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<StabilityResetModifierInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<TribeDiscontentService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TribeRiotRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<TribeRiotService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TribeFearService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TribePanicRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<TribePanicService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TribeGrowthRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<TribeGrowthService>().AsSingle();

            // JourneyRepository is bound here, away from JourneyService and SelectedJourneyService
            // earlier in the method. The split only affects how the list reads, not resolution.
            Container.BindInterfacesAndSelfTo<JourneyRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<PhilosophyService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PhilosophicalFactionService>().AsSingle();

            // ResourceAccountRepository sits apart from ResourceAccountService, which is bound
            // near the tile group. Either can be requested by the other's constructor, since both
            // bindings exist before anything is resolved.
            Container.BindInterfacesAndSelfTo<ResourceAccountRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<InfluenceGainService>().AsSingle();

            Container.BindInterfacesAndSelfTo<TileHoverInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<TileExplorationService>().AsSingle();

            // Unlike the surrounding lines, this binds only IPositionService, so a constructor
            // asking for PositionService itself finds no binding. Any other interface
            // PositionService implements is not exposed either. If it implements IInitializable or
            // IDisposable, those calls are not made through this binding.
            Container.Bind<IPositionService>().To<PositionService>().AsSingle();

            Container.BindInterfacesAndSelfTo<PlaceBuildingService>().AsSingle();

            Container.BindInterfacesAndSelfTo<BuildingToPlaceService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingToPlaceRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<BuildingsUIInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<BehavioursRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<Behaviours>().AsSingle();

            Container.BindInterfacesAndSelfTo<WorldService>().AsSingle();

            Container.BindInterfacesAndSelfTo<AnimalFactory>().AsSingle();

            Container.BindInterfacesAndSelfTo<AgentOpinionsRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<AgentOpinionService>().AsSingle();

            // Only the concrete BasicTraitsGenerator is bound. Consumers must request the class
            // itself, and no interface it implements, lifecycle ones included, is registered by
            // this line.
            Container.Bind<BasicTraitsGenerator>().AsSingle();

            Container.BindInterfacesAndSelfTo<WorldSaveGameService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SaveGamePersistenceService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SaveGamePersistenceStatusService>().AsSingle();

            // MessageEnvironment and EventEffects are bound as single instances. Every event,
            // notification and chain service below that injects them shares one object of each
            // rather than holding its own.
            Container.BindInterfacesAndSelfTo<MessageEnvironment>().AsSingle();
            Container.BindInterfacesAndSelfTo<EventEffects>().AsSingle();

            Container.BindInterfacesAndSelfTo<PerkService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PersonalityPerkService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LowNeedPerkService>().AsSingle();
            Container.BindInterfacesAndSelfTo<WeirdPerkService>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<AgentInsanityPerkInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<ScheduledActingWeirdRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<AgentPerkService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PerkRepository>().AsSingle();

            // Each disaster service is its own single binding. If several of them implement a
            // common interface, a constructor asking for one instance of that interface meets more
            // than one match, while asking for a list of it receives all of them.
            Container.BindInterfacesAndSelfTo<DisasterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<FloodDisasterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LocustDisasterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PlagueDisasterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<GlobalShouldKillLocustHivesControlService>().AsSingle();

            Container.BindInterfacesAndSelfTo<EventRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<EventService>().AsSingle();

            Container.BindInterfacesAndSelfTo<RegularEventTimespanRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<RegularEventService>().AsSingle();
            Container.BindInterfacesAndSelfTo<RegularEventCalculatorRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<TriggeredEventService>().AsSingle();
            // These types are written with a namespace path relative to RALVALOR.Core. Their
            // namespaces are not among the using directives at the top, and the path resolves
            // because the installer's own namespace is nested inside RALVALOR.Core.
            Container.BindInterfacesAndSelfTo<Models.Messages.Events.Types.Riots.PanicService>().AsSingle();
            Container.BindInterfacesAndSelfTo<Models.Messages.Events.Types.Riots.RiotEventService>().AsSingle();
            Container.BindInterfacesAndSelfTo<Models.Messages.Events.Types.Disaster.DisasterEventService>().AsSingle();

            Container.BindInterfacesAndSelfTo<ScheduledEventService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ScheduledEventsRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<TimelineService>().AsSingle();

            Container.BindInterfacesAndSelfTo<DeathPerksInitializer>().AsSingle();

            // BindInterfacesTo registers only the interfaces of
            // ModificationLocalizationInstanceHolder. The holder is reachable solely through those
            // interfaces, and a constructor asking for the concrete class fails to resolve.
            Container.BindInterfacesTo<ModificationLocalizationInstanceHolder>().AsSingle();

            Container.BindInterfacesAndSelfTo<ShadowFogService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ShadowTentacleService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LightningService>().AsSingle();

            Container.BindInterfacesAndSelfTo<GraphicsProfilesService>().AsSingle();

            // NotificationRepository, NotificationService and NotificationActions are one instance
            // each. The triggered and regular notification services bound next, if they inject
            // these, all share the same notification state.
            Container.BindInterfacesAndSelfTo<NotificationRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<NotificationService>().AsSingle();
            Container.BindInterfacesAndSelfTo<NotificationActions>().AsSingle();

            Container.BindInterfacesAndSelfTo<TriggeredNotificationService>().AsSingle();
            Container.BindInterfacesAndSelfTo<RegularNotificationService>().AsSingle();

            // The night horn group binds six types, all single. The two initializers reach startup
            // only through whatever lifecycle interfaces they implement, which this binding style
            // exposes.
            Container.BindInterfacesAndSelfTo<NightHornService>().AsSingle();
            Container.BindInterfacesAndSelfTo<NightHornRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<NightHornPerkInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<NightHornAutoDeactivateInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<NightHornAutomationService>().AsSingle();
            Container.BindInterfacesAndSelfTo<NightHornAutomationRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<StayOutOfWaterService>().AsSingle();
            Container.BindInterfacesAndSelfTo<StayOutOfWaterRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<StayOutOfPerkInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<GlobalFireControlService>().AsSingle();

            Container.BindInterfacesAndSelfTo<BuildingAreaStatsService>().AsSingle();

            Container.BindInterfacesAndSelfTo<GrowingResourceModifiersFactory>().AsSingle();

            Container.BindInterfacesAndSelfTo<AgentRegistrationService>().AsSingle();

            // TutorialRepository and TutorialsService are bound on separate lines with a blank
            // gap. The gap has no meaning to the container.
            Container.BindInterfacesAndSelfTo<TutorialRepository>().AsSingle();
     
            Container.BindInterfacesAndSelfTo<TutorialsService>().AsSingle();

            Container.BindInterfacesAndSelfTo<GameStatsRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<GameStatsService>().AsSingle();

            Container.BindInterfacesAndSelfTo<DecorationService>().AsSingle();
            Container.BindInterfacesAndSelfTo<DecorationRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<DecorationFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<DecorationPersistenceService>().AsSingle();

            Container.BindInterfacesAndSelfTo<WaterService>().AsSingle();

            Container.BindInterfacesAndSelfTo<WeatherService>().AsSingle();
            Container.BindInterfacesAndSelfTo<WeatherRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<DeathService>().AsSingle();

            Container.BindInterfacesAndSelfTo<CohesionService>().AsSingle();

            Container.BindInterfacesAndSelfTo<FactionService>().AsSingle();
            Container.BindInterfacesAndSelfTo<FactionRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<InnerConflictService>().AsSingle();
            Container.BindInterfacesAndSelfTo<InnerConflictRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<Models.Messages.Events.Types.InnerConflicts.InnerConflictsEventService>().AsSingle();

            Container.BindInterfacesAndSelfTo<ConflictInteractionService>().AsSingle();

            Container.BindInterfacesAndSelfTo<EventChainContextRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<ResourceClusterService>().AsSingle();

            // PhilosophicalFactionRepository is bound here, well below
            // PhilosophicalFactionService. Resolution does not depend on that distance.
            Container.BindInterfacesAndSelfTo<PhilosophicalFactionRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<RunService>().AsSingle();
            Container.BindInterfacesAndSelfTo<RunRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<MainSceneTelemetryService>().AsSingle();

            Container.BindInterfacesAndSelfTo<CameraRepositionService>().AsSingle();

            Container.BindInterfacesAndSelfTo<LocustHiveService>().AsSingle();
            Container.BindInterfacesAndSelfTo<LocustHiveRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<SelectedLocustHiveService>().AsSingle();

            Container.BindInterfacesAndSelfTo<ResourceDeductionOverTimeService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ResourceDeductionOverTimeRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<TwiceBornService>().AsSingle();
            Container.BindInterfacesAndSelfTo<TwiceBornRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<UnlockAchievementsService>().AsSingle();
            Container.BindInterfacesAndSelfTo<UnlockAchievementsStateRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<QuadrantFocusService>().AsSingle();

            Container.BindInterfacesAndSelfTo<StartingChoiceService>().AsSingle();
            // StartingChoiceEffects is named through a namespace path relative to RALVALOR.Core,
            // because its namespace is not imported above. Only the StartingChoices namespace is,
            // and that does not cover its nested Options.Effects namespace.
            Container.BindInterfacesAndSelfTo<Models.StartingChoices.Options.Effects.StartingChoiceEffects>().AsSingle();

            Container.BindInterfacesAndSelfTo<IntroCutSceneService>().AsSingle();

            // The monument group binds one service, one repository and four initializers. If more
            // than one initializer implements IInitializable, their relative order comes from the
            // container, not from their sequence here, unless an execution order is set elsewhere.
            Container.BindInterfacesAndSelfTo<MonumentService>().AsSingle();
            Container.BindInterfacesAndSelfTo<MonumentRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<MonumentInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<MonumentSacrificeEffectsInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<MonumentAltarHoleInitializer>().AsSingle();
            Container.BindInterfacesAndSelfTo<MonumentAltarPositionRandomizationInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<AutoSaveService>().AsSingle();

            // GameSettings.AutoPlayEnabled is read once, when InstallBindings runs, and exactly
            // one of the two auto-play classes is bound. Changing the setting later does not swap
            // the binding in an existing container. Only a container filled afterwards picks up
            // the new value.
            if (GameSettings.AutoPlayEnabled) {
                Container.BindInterfacesAndSelfTo<AutoPlayService>().AsSingle();
            }
            else {
                // When auto-play is off, NoopAutoPlayService takes the place of AutoPlayService. A
                // constructor that asks for an interface both classes implement resolves either
                // way, but one that asks for AutoPlayService by its concrete type finds no binding
                // in this case.
                Container.BindInterfacesAndSelfTo<NoopAutoPlayService>().AsSingle();
            }
        }
    }
}
