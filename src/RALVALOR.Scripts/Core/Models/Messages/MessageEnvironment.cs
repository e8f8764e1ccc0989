/*
 * Answers read-only questions about the running game by forwarding each one to the injected
 * services. The questions cover the clock, the current act, light, tribe meters, agents, perks,
 * buildings, shown events, factions, rituals, disasters and upgrades. Zenject supplies every
 * service through the constructor, which only stores them. The class keeps no state of its own, so
 * each read reflects the services' values at the moment of the call. A few members combine
 * services, crossing perk or faction data with the agent service's active agents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Models.Tribe.Growth;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Models.Tribe.Riot;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Messages
{
    public class MessageEnvironment : IMessageEnvironment
    {
        private readonly ITickService _tickService;
        private readonly IAgentService _agentService;
        private readonly IPerkService _perkService;
        private readonly Events.IEventService _eventService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly Buildings.IBuildingService _buildingService;
        private readonly Buildings.ITheFireService _theFireService;
        private readonly ISunlightService _sunlightService;
        private readonly ITribeGrowthService _tribeGrowthService;
        private readonly INightHornService _nightHornService;
        private readonly INightHornAutomationService _nightHornAutomationService;
        private readonly ITribePanicService _tribePanicService;
        private readonly ITribeRiotService _tribeRiotService;
        private readonly IAgentStatsService _agentStatsService;
        private readonly IActService _actService;
        private readonly IQuadrantService _quadrantService;
        private readonly InnerConflict.IInnerConflictService _innerConflictService;
        /// <summary>
        /// Unlike the other dependencies this is a concrete balancing type, read only by
        /// ShouldShowAdditionalGroupJoiningEvents for a configured flag rather than live game
        /// state.
        /// </summary>
        private readonly Modifiers _modifiers;
        private readonly IFactionService _factionService;
        private readonly IRitualService _ritualService;
        private readonly IStabilityService _stabilityService;
        private readonly IToleranceService _toleranceService;
        private readonly IBuildingUpgradeService _buildingUpgradeService;
        private readonly IDisasterService _disasterService;
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;
        private readonly ITribeDiscontentService _tribeDiscontentService;

        /// <summary>
        /// Zenject resolves all 26 parameters from its container; the body only assigns fields, so
        /// no service is called during construction and a null service would fail only when a
        /// member that uses it is read.
        /// </summary>
        [Inject]
        public MessageEnvironment(
            ITickService tickService,
            IAgentService agentService,
            IPerkService perkService,
            Events.IEventService eventService,
            IResourceAccountService resourceAccountService,
            Buildings.IBuildingService buildingService,
            Buildings.ITheFireService theFireService,
            ISunlightService sunlightService,
            ITribeGrowthService tribeGrowthService,
            INightHornService nightHornService,
            INightHornAutomationService nightHornAutomationService,
            ITribePanicService tribePanicService,
            ITribeRiotService tribeRiotService,
            IAgentStatsService agentStatsService,
            IActService actService,
            IQuadrantService quadrantService,
            InnerConflict.IInnerConflictService innerConflictService,
            Modifiers modifiers,
            IFactionService factionService,
            IRitualService ritualService,
            IStabilityService stabilityService,
            IToleranceService toleranceService,
            IBuildingUpgradeService buildingUpgradeService,
            IDisasterService disasterService,
            ISpiritualUpgradesService spiritualUpgradesService,
            ITribeDiscontentService tribeDiscontentService)
        {
            _tickService = tickService;
            _agentService = agentService;
            _perkService = perkService;
            _eventService = eventService;
            _resourceAccountService = resourceAccountService;
            _buildingService = buildingService;
            _theFireService = theFireService;
            _sunlightService = sunlightService;
            _tribeGrowthService = tribeGrowthService;
            _nightHornService = nightHornService;
            _nightHornAutomationService = nightHornAutomationService;
            _tribePanicService = tribePanicService;
            _tribeRiotService = tribeRiotService;
            _agentStatsService = agentStatsService;
            _actService = actService;
            _quadrantService = quadrantService;
            _innerConflictService = innerConflictService;
            _modifiers = modifiers;
            _factionService = factionService;
            _ritualService = ritualService;
            _stabilityService = stabilityService;
            _toleranceService = toleranceService;
            _buildingUpgradeService = buildingUpgradeService;
            _disasterService = disasterService;
            _spiritualUpgradesService = spiritualUpgradesService;
            _tribeDiscontentService = tribeDiscontentService;
        }

        /// <summary>
        /// Tick.Round is the same counter HasGameProgressedPastAct compares against, so both share
        /// one time base.
        /// </summary>
        public int TimeInTicks => _tickService.Tick.Round;

        public ActId CurrentAct => _actService.CurrentAct.Id;
        /// <summary>
        /// The comparison is inclusive: if the act started at round 1000 and ticks is 200, this
        /// turns true at round 1200 and stays true afterwards.
        /// </summary>
        public bool HasGameProgressedPastAct(ActId actId, int ticks) =>
            _tickService.Tick.Round >= _actService.GetStartAtTick(actId) + ticks;

        /// <summary>
        /// Day, Hour and Minute come straight from the tick value's own components; this class does
        /// no conversion from Round.
        /// </summary>
        public int Day => _tickService.Tick.Days;
        public int Hour => _tickService.Tick.Hours;
        public int Minute => _tickService.Tick.Minutes;
        public int Sunlight => _sunlightService.LightIntensity;
        public int FireRadius => _theFireService.TheFire.Light.EffectiveRadius;
        public int NumberOfAgents => _agentService.ActiveAgents.Count;
        public int AgentCapacity => _tribeGrowthService.AgentCapacity;
        /// <summary>
        /// The double Value unwraps the panic meter to its inner float; TribeRiotLevel below reads
        /// the riot meter the same way.
        /// </summary>
        public float TribePanicLevel => _tribePanicService.Panic.Value.Value;
        public float TribeRiotLevel => _tribeRiotService.Riot.Value.Value;
        /// <summary>
        /// Exposes the stats service's AgentsInDanger count under the name AgentsInTheDark.
        /// </summary>
        public int AgentsInTheDark => _agentStatsService.AgentsInDanger;
        public int AgentsInShock => _agentStatsService.AgentsInShock;
        public NightHornStatus NightHornStatus => _nightHornService.Status;
        public bool NightHornAutomationEnabled => _nightHornAutomationService.Enabled;

        /// <summary>
        /// Storage is held per quadrant, so the quadrant's account is looked up first and then
        /// asked for the amount of one resource type.
        /// </summary>
        public float GetAmountInStorage(ResourceType type, QuadrantId quadrantId) =>
            _resourceAccountService.GetAccount(quadrantId).Amount(type);

        /// <summary>
        /// Returns the service's ActiveAgents as is, the same collection NumberOfAgents counts.
        /// </summary>
        public IEnumerable<Agent> Agents => _agentService.ActiveAgents;

        public bool PerkIsActive(PerkType perkType) => _perkService.IsActive(perkType);

        public bool AgentWithPerkExists(PerkType perkType)
        {
            // A perk counts only if one of its AgentIdRestrictions resolves to a present agent, so
            // a perk with an empty restriction list, or one tied only to absent agents, never
            // makes this true.
            return _perkService.FindAll(perkType).Any(perk => perk.AgentIdRestrictions.Any(id => _agentService.FindById(id).IsPresent));
        }

        public bool AgentHasPerk(int agentId, PerkType perkType)
        {
            // Matches on each perk's Definition.Type among the perks found for that agent id,
            // stopping at the first match.
            return _perkService.FindAllByAgentId(agentId).Any(perk => perk.Definition.Type == perkType);
        }

        public int PerkCount(PerkType perkType)
        {
            return _perkService.Count(perkType);
        }

        public int GetNumberOfBuildings(params BuildingType[] onlyCount)
        {
            // An empty argument list means no filter, so the service's total Count is returned.
            if (onlyCount.Length == 0)
            {
                return _buildingService.Count;
            }

            // Each building is tested once against the list, so duplicate types in onlyCount do
            // not double count: {A, A} with two A buildings gives 2.
            return _buildingService.GetBuildingsOfType<IBuilding>().Count(b => onlyCount.Contains(b.Type));
        }

        public int GetNumberOfBuildingsExcept(params BuildingType[] doNotCount)
        {
            // With nothing to exclude, every building counts, so the total is returned.
            if (doNotCount.Length == 0)
            {
                return _buildingService.Count;
            }

            return _buildingService.GetBuildingsOfType<IBuilding>().Count(b => !doNotCount.Contains(b.Type));
        }

        public bool EventWasShown(EventId eventId, int minimumTimeInTicksSinceLastTimeShown = 0)
        {
            // The minimum time since last shown defaults to 0 and is passed through for the event
            // service to apply.
            return _eventService.WasShown(eventId, minimumTimeInTicksSinceLastTimeShown);
        }

        public bool EventWasShown(EventId eventId, EventOption option, int minimumTimeInTicksSinceLastTimeShown = 0)
        {
            // Same as the overload above but narrowed to the given option having been chosen.
            return _eventService.WasShown(eventId, option, minimumTimeInTicksSinceLastTimeShown);
        }

        /// <summary>
        /// True only if the quadrant's own Resources list contains the type.
        /// </summary>
        public bool QuadrantHasResource(QuadrantId quadrantId, ResourceType resourceType) =>
            _quadrantService.GetQuadrant(quadrantId).Resources.Contains(resourceType);

        /// <summary>
        /// Only the Ongoing status counts; any other status gives false.
        /// </summary>
        public bool IsInnerConflictOngoing(InnerConflictType innerConflictType) =>
            _innerConflictService.GetStatus(innerConflictType) == InnerConflictStatus.Ongoing;

        public bool ShouldShowAdditionalGroupJoiningEvents => _modifiers.Messages.Events.GroupJoiningEvents.ShowAdditionalGroupJoiningEvents;

        /// <summary>
        /// Only FactionStatus.Active counts as active.
        /// </summary>
        public bool IsFactionActive(FactionType factionType) => _factionService.GetFaction(factionType).Status == FactionStatus.Active;

        /// <summary>
        /// Note the argument order, window length first; the ritual for that quadrant judges the
        /// window itself.
        /// </summary>
        public bool RitualWasPerformed(int ticks, QuadrantId quadrantId) => _ritualService.Get(quadrantId).WasPerformedWithinLast(ticks);

        public int TribeStability => _stabilityService.Stability.Value;

        public int TribeTolerance => _toleranceService.Tolerance.Value;

        /// <summary>
        /// Counts only unlocked upgrades, not all defined ones.
        /// </summary>
        public int BuildingUpgradeCount => _buildingUpgradeService.Upgrades.Count(upgrade => upgrade.IsUnlocked);
        /// <summary>
        /// First throws InvalidOperationException if no upgrade has the requested type, so the type
        /// must exist among the service's upgrades.
        /// </summary>
        public bool IsBuildingUpgradeUnlocked(BuildingUpgradeType buildingUpgradeType) => _buildingUpgradeService.Upgrades
            .First(upgrade => upgrade.Definition.Type == buildingUpgradeType).IsUnlocked;

        /// <summary>
        /// Reads the agent's own ritual stats directly; no service is involved.
        /// </summary>
        public bool AgentHasAttendedRitualWithMedicineType(Agent agent, MedicineType medicineType) => agent.RitualStats.HasAttendedRitual(medicineType);

        public float GetFactionStrength(FactionType factionType) => _factionService.GetFaction(factionType).Strength;
        public float GetTheoreticalFactionStrength(FactionType factionType)
        {
            IFaction faction = _factionService.GetFaction(factionType);
            // Sums the opinion of every active agent the faction service allows to join, whether
            // or not they have joined: current strength 10 with eligible opinions 3 and -1 gives
            // 12.
            int opinions = _agentService.ActiveAgents.Where(agent => _factionService.CanJoinFaction(agent, factionType)).Sum(agent => agent.Opinions.GetOpinion(factionType));
            return faction.Strength + opinions;
        }
        
        public DisasterType? CurrentDisaster
        {
            get
            {
                Optional<DisasterType> currentDisaster = _disasterService.CurrentDisaster;
                // Turns the Optional into a nullable, so null means no disaster is running.
                return currentDisaster.IsPresent ? currentDisaster.Value : (DisasterType?)null;
            }
        }

        public int? GetCurrentDisasterStageFor(DisasterType disasterType)
        {
            Optional<IDisasterStage> current = _disasterService.CurrentStage;
            // Null both when no stage is running and when the running stage belongs to another
            // disaster type; a running stage 2 of the asked type gives 2.
            return current.IsPresent && current.Value.Definition.Type == disasterType
                ? current.Value.Definition.Stage
                : (int?)null;
        }

        /// <summary>
        /// Counts the upgrades chosen in that one tree.
        /// </summary>
        public int GetUnlockedSpiritualUpgradesInTree(SpiritualUpgradeTreeType treeType) =>
            _spiritualUpgradesService.GetTree(treeType).ChosenUpgrades.Count;

        public float TribeDiscontent => _tribeDiscontentService.Discontent.Discontent;
    }
}
