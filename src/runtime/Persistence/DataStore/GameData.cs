/*
 * Aggregates the whole persisted game state in one serializable object that sits inside
 * SaveGameDto and is written and read as JSON through Unity's JsonUtility. Every field is a DTO, a
 * list of DTOs, a flag or an integer counter. The JSON keys are the field names, so renaming a
 * field means values stored under the old name are no longer read back. A fresh GameData made with
 * new() only has buildings, animals and caravans pre-built; every other reference field, including
 * all lists, starts as null until a load fills it or other code assigns it.
 */
using System.Collections.Generic;
using RALVALOR.Core.AgentBehaviour.StopAgentInteractions;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Run;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.MacroTiles;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
using RALVALOR.Core.Models.Messages.Notifications;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceDeduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Models.StayOutOfWater;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Models.Tribe.Growth;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Persistence.Versioning;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Persistence
{
    /// <summary>
    /// Marked serializable so JsonUtility includes it when writing the gameData field of
    /// SaveGameDto; its fields are written in declaration order.
    /// </summary>
    [System.Serializable]
    public class GameData
    {
        /// <summary>
        /// Plain int counter stored alongside the agents list; on a fresh GameData it is 0, whereas
        /// IntKeyRepository.NextId starts at 1.
        /// </summary>
        [SerializeField]
        public int nextAgentId;

        [SerializeField]
        public RunDto run;

        [SerializeField]
        public RandomDto random;

        [SerializeField]
        public TickDto tick;

        /// <summary>
        /// One of three fields created eagerly, so code reading a new default GameData gets an
        /// empty object here instead of null.
        /// </summary>
        [SerializeField]
        public BuildingsDto buildings = new();

        [SerializeField]
        public MapShapeDto mapShape;

        [SerializeField]
        public GameStatsDto gameStats;

        /// <summary>
        /// Null on a fresh GameData, like every list here, so a list must be assigned before
        /// anything is added to it.
        /// </summary>
        [SerializeField]
        public List<AgentDto> agents;

        [SerializeField]
        public BehavioursDto behaviours;

        [SerializeField]
        public AnimalsDto animals = new();

        [SerializeField]
        public CaravansDto caravans = new();

        [SerializeField]
        public List<BuildingToPlaceDto> buildingToPlace;

        [SerializeField]
        public List<ResourceAccountDto> resourceAccounts;

        [SerializeField]
        public List<SpiritualUpgradeTreeDto> spiritualUpgradeTrees;

        [SerializeField]
        public List<BuildingUpgradeDto> buildingUpgrades;

        [SerializeField]
        public List<AgentOpinionsDto> agentOpinions;

        [SerializeField]
        public ToleranceDto tolerance;

        [SerializeField]
        public StabilityDto stability;

        /// <summary>
        /// Counter stored with the perks list; it is 0 on a fresh instance, like the other id
        /// counters in this class.
        /// </summary>
        [SerializeField]
        public int nextPerkId;

        [SerializeField]
        public List<PerkDto> perks;

        [SerializeField]
        public List<EventDto> events;

        [SerializeField]
        public RegularEventTimespanDto regularEventTimespan;

        [SerializeField]
        public List<ScheduledEventsDto> scheduledEvents;

        [SerializeField]
        public RegularEventCalculatorDto regularEventCalculator;

        [SerializeField]
        public List<TierDto> tiers;

        [SerializeField]
        public List<NotificationDto> notifications;

        [SerializeField]
        public NightHornDto nightHorn;

        [SerializeField]
        public StayOutOfWaterDto stayOutOfWater;

        [SerializeField]
        public NightHornAutomationDto nightHornAutomation;

        [SerializeField]
        public List<TutorialDto> tutorials;

        [SerializeField]
        public int nextJourneyId;

        [SerializeField]
        public List<JourneyDto> journeys;

        [SerializeField]
        public List<RitualDto> rituals;

        /// <summary>
        /// The bool sits beside eclipseRitual because Unity's serializer cannot store null for a
        /// serializable class field and writes an object in its place, so whether a ritual exists
        /// has to be recorded separately; a save without this key loads it as false.
        /// </summary>
        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_7)]
        public bool eclipseRitualPresent;

        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_7)]
        public EclipseRitualDto eclipseRitual;

        /// <summary>
        /// Same presence pattern as eclipseRitualPresent, here guarding whether stopInteractions
        /// holds a real value.
        /// </summary>
        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_14)]
        public bool stopInteractionsPresent;

        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_14)]
        public StopInteractionsDto stopInteractions;


        [SerializeField]
        public TribeGrowthDto tribeGrowth;

        [SerializeField]
        public TribePanicDto tribePanic;

        [SerializeField]
        public TribeRiotDto tribeRiot;

        [SerializeField]
        public List<QuadrantDto> quadrants;

        [SerializeField]
        public List<SectorDto> sectors;

        [SerializeField]
        public List<SectorExplorationDto> sectorExploration;

        [SerializeField]
        public List<MedicineDistributionsDto> medicineDistributions;

        [SerializeField]
        public List<MedicineCollectionDto> medicineCollections;

        [SerializeField]
        public List<MacroTileDto> macroTiles;

        [SerializeField]
        public List<DecorationDto> decorations;

        [SerializeField]
        public List<TileDto> tiles;

        /// <summary>
        /// Carries a later IntroducedIn tag than the tradeRoutes list below it; a save without this
        /// key loads the counter as 0.
        /// </summary>
        [SerializeField]
        [IntroducedIn(VersionNumber.v0_39_3)]
        public int nextTradeRouteId;

        [SerializeField]
        public List<TradeRouteDto> tradeRoutes;

        [SerializeField]
        public WeatherDto weather;

        [SerializeField]
        public List<FactionDto> factions;

        [SerializeField]
        public List<PhilosophicalFactionDto> philosophicalFactions;

        [SerializeField]
        public List<InnerConflictDto> innerConflicts;

        [SerializeField]
        public List<EventChainContextDto> eventChainContexts;

        [SerializeField]
        public int nextLocustHiveId;

        [SerializeField]
        public List<LocustHiveDto> locustHives;

        [SerializeField]
        public int resourceDeductionOverTimeNextId;

        [SerializeField]
        public List<ResourceDeductionOverTimeDto> resourceDeductionsOverTime;

        [SerializeField]
        public List<TwiceBornDto> twiceBorn;

        [SerializeField]
        public UnlockAchievementsStateDto unlockAchievementsState;

        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_8)]
        public List<ScheduledActingWeirdDto> scheduledActingWeird;

        /// <summary>
        /// Presence flag for monument, following the same pattern as eclipseRitualPresent; both
        /// fields carry the same IntroducedIn tag.
        /// </summary>
        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_14)]
        public bool monumentCreated;

        [SerializeField]
        [IntroducedIn(VersionNumber.v0_38_14)]
        public MonumentDto monument;
    }
}
