/*
 * Applies the concrete outcomes of game events to the running simulation, such as perks, stored
 * resources, agent spawning, needs and fear, buildings and crops, tolerance and stability,
 * spiritual trees, factions and scheduled follow-up events. Each method turns an event's intent
 * into calls on one or more injected services, or acts directly on an Agent it is given. The class
 * keeps no state of its own beyond the service references set in the constructor, so its methods
 * can be called in any order. Agent-wide changes go through the agent service's active agents,
 * with fear as the exception described below.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Types.Scheduled;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Tiles.GrowingResources.Crops;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using Zenject;

namespace RALVALOR.Core.Models.Messages
{
    public class EventEffects : IEventEffects
    {
        /// <summary>
        /// Shared by all instances; used only to warn when removing a perk that an agent does not
        /// have.
        /// </summary>
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(EventEffects));
        
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IAgentService _agentService;

        private readonly IPerkService _perkService;
        
        private readonly IToleranceService _toleranceService;
        private readonly IStabilityService _stabilityService;
        private readonly SpiritualUpgrades.ISpiritualUpgradesService _spiritualUpgradesService;
        
        private readonly IBuildingService _buildingService;
        private readonly ITheFireService _theFireService;

        private readonly IInnerConflictService _innerConflictService;
        private readonly IFactionService _factionService;

        private readonly IScheduledEventService _scheduledEventService;

        private readonly LowNeedPerkService _lowNeedPerkService;

        private readonly IQuadrantService _quadrantService;

        /// <summary>
        /// Zenject fills every service through this constructor, and each one is stored unchanged
        /// for the effect methods.
        /// </summary>
        [Inject]
        public EventEffects(IResourceAccountService resourceAccountService,
            IAgentService agentService,
            IPerkService perkService,
            IToleranceService toleranceService,
            IStabilityService stabilityService,
            SpiritualUpgrades.ISpiritualUpgradesService spiritualUpgradesService,
            IBuildingService buildingService,
            ITheFireService theFireService,
            IInnerConflictService innerConflictService,
            IFactionService factionService,
            IScheduledEventService scheduledEventService,
            LowNeedPerkService lowNeedPerkService,
            IQuadrantService quadrantService)
        {
            _resourceAccountService = resourceAccountService;
            _agentService = agentService;
            _perkService = perkService;
            _toleranceService = toleranceService;
            _stabilityService = stabilityService;
            _spiritualUpgradesService = spiritualUpgradesService;
            _buildingService = buildingService;
            _theFireService = theFireService;
            _innerConflictService = innerConflictService;
            _factionService = factionService;
            _scheduledEventService = scheduledEventService;
            _lowNeedPerkService = lowNeedPerkService;
            _quadrantService = quadrantService;
        }

        public void AddPerk(PerkType type)
        {
            _perkService.Add(type);
        }

        public void AddPerk(PerkType type, BuildingType assignedBuilding)
        {
            _perkService.Add(type, new[] { assignedBuilding });
        }


        /// <summary>
        /// Perks are stored against agent ids, so the agents are projected to their Id values
        /// first; an empty call passes an empty id array.
        /// </summary>
        public void AddPerk(PerkType type, params Agent[] agents)
        {
            _perkService.Add(type, agents.Select(agent => agent.Id).ToArray());
        }

        public void AddPerk(PerkType type, QuadrantId quadrantId)
        {
            _perkService.Add(type, new[] { quadrantId });
        }

        /// <summary>
        /// The faction array goes through as it is, so one call can attach the perk for several
        /// factions at once.
        /// </summary>
        public void AddPerk(PerkType type, params FactionType[] factionTypes)
        {
            _perkService.Add(type, factionTypes);
        }

        public void RemoveAllPerks(PerkType type)
        {
            _perkService.RemoveAll(type);
        }

        /// <summary>
        /// Checks for the perk first, so a missing perk only logs a warning and RemoveFromAgent is
        /// never called for it.
        /// </summary>
        public void RemoveAgentPerk(PerkType type, Agent agent)
        {
            var id = agent.Id;
            if (!_perkService.AgentHasPerk(id, type))
            {
                Logger.LogWarning($"Tried to remove perk {type} from agent {id}, but agent does not have it");
                return;
            }

            _perkService.RemoveFromAgent(id, type);
        }

        public void AddAmountToStorage(ResourceType type, int amount)
        {
            // Resources are always added to the Center account, not to any outpost account.
            _resourceAccountService.Center.Add(type, amount);
        }

        public void RemoveAmountFromStorage(ResourceType type, int amount)
        {
            _resourceAccountService.Center.RemoveUpTo(type, amount);
        }

        /// <summary>
        /// The spawn point is picked once before the loop, so every agent in one call appears on
        /// the same tile. Without a fire the ring is measured from Position.Origin, and all agents
        /// are placed in the Center quadrant.
        /// </summary>
        public void SpawnAgents(int count, int distanceFromTheFire)
        {
            Position spawnPosition = (_theFireService.TheFire == null ? Position.Origin : _theFireService.TheFire.Center)
                .AtDistance(distanceFromTheFire).TakeRandomOne();
            for (int i = 0; i < count; i++)
            {
                _agentService.SpawnAgent(spawnPosition, QuadrantId.Center);
            }
        }

        /// <summary>
        /// Spawns agents as SpawnAgents does and then adjusts each one. Needs are set to absolute
        /// values, while faction opinions are changed by the given amount. A fear of -1 (the
        /// default) leaves fear untouched, and 0 or more sets it exactly.
        /// </summary>
        public void SpawnAgentsWithParameters(int count, int distanceFromTheFire,
            IDictionary<NeedType, int> needs,
            IDictionary<FactionType, int> factionOpinions, int fear = -1)
        {
            var spawnPosition = (_theFireService.TheFire == null ? Position.Origin : _theFireService.TheFire.Center)
                .AtDistance(distanceFromTheFire).TakeRandomOne();
            for (var i = 0; i < count; i++)
            {
                var agent = _agentService.SpawnAgent(spawnPosition, QuadrantId.Center);
                // Needs must be set after SpawnAgent returns the agent, because they overwrite
                // whatever values the new agent started with.
                foreach (var (needType, needValue) in needs)
                    agent.Needs.ByType(needType).Set(needValue);
                foreach (var (factionType, factionOpinion) in factionOpinions)
                    agent.Opinions.ChangeOpinion(factionType, factionOpinion);
                if (fear > -1)
                    agent.Fear.SetValue(fear);
            }
        }

        public void LetAgentDisappear(Agent agent, DisappearingReason reason)
        {
            agent.Disappear(reason);
        }

        /// <summary>
        /// The sign is fixed by the method, which calls Satisfy here and Dissatisfy in the Decrease
        /// variant, so a negative change is rejected rather than flipping the direction.
        /// </summary>
        public void IncreaseNeedOfAllAgents(NeedType needType, int change)
        {
            if (change < 0) throw new ArgumentException("must not be negative", nameof(change));
            
            foreach (var agent in _agentService.ActiveAgents)
            {
                agent.Needs.ByType(needType).Satisfy(change);
            }
        }

        public void DecreaseNeedOfAllAgents(NeedType needType, int change)
        {
            if (change < 0) throw new ArgumentException("must not be negative", nameof(change));
            
            foreach (var agent in _agentService.ActiveAgents)
            {
                agent.Needs.ByType(needType).Dissatisfy(change);
            }
        }

        /// <summary>
        /// Only active agents that belong to factionType are affected; agents outside the faction
        /// keep their need values.
        /// </summary>
        public void IncreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType, int change)
        {
            if (change < 0) throw new ArgumentException("must not be negative", nameof(change));
            
            _agentService.ActiveAgents.Where(agent => agent.Factions.IsInFaction(factionType))
                .ForEach(agent =>
                {
                    agent.Needs.ByType(needType).Satisfy(change);
                });
        }

        public void DecreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType, int change)
        {
            if (change < 0) throw new ArgumentException("must not be negative", nameof(change));
            
            _agentService.ActiveAgents.Where(agent => agent.Factions.IsInFaction(factionType))
                .ForEach(agent =>
                {
                    agent.Needs.ByType(needType).Dissatisfy(change);
                });
        }

        /// <summary>
        /// Agents are selected by their assignment to a building type, so workers of every building
        /// of that type are affected.
        /// </summary>
        public void IncreaseNeedOfBuildingWorkers(NeedType needType, BuildingType assignedBuilding, int change)
        {
            if (change < 0) throw new ArgumentException("must not be negative", nameof(change));
            
            foreach (var agent in _agentService.ActiveAgents.Where(agent => agent.IsAssignedTo(assignedBuilding)))
            {
                agent.Needs.ByType(needType).Satisfy(change);
            }
        }

        public void IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount)
        {
            _spiritualUpgradesService.IncrementProgress(treeType, amount);
        }

        public void DecrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount)
        {
            _spiritualUpgradesService.DecrementProgress(treeType, amount);
        }

        /// <summary>
        /// Draws only from the destroyable buildings and skips every type in buildingsToExclude. If
        /// no exclusions are passed, all destroyable buildings are candidates.
        /// </summary>
        public void DestroyRandomBuildings(int count, params BuildingType[] buildingsToExclude)
        {
            _buildingService.GetDestroyableBuildingsOfType<IBuilding>()
                .Where(b => !buildingsToExclude.Contains(b.Type)).TakeRandom(count).ForEach(b => b.Destroy());
        }
        
        /// <summary>
        /// Picks from the destroyable buildings of exactly one type; the other types are left
        /// alone.
        /// </summary>
        public void DestroyRandomBuildingsOfType(int count, BuildingType buildingType)
        {
            _buildingService.GetDestroyableBuildingsOfType<IBuilding>()
                .Where(b => b.Type == buildingType).TakeRandom(count).ForEach(b => b.Destroy());
        }

        /// <summary>
        /// Crops are removed by a harvest that yields nothing to a worker. Only unreserved crops
        /// are taken, so a field with Count 10 and ReservedCount 3 loses 7 and keeps the 3 already
        /// claimed.
        /// </summary>
        public void DestroyAllCrops()
        {
            _buildingService.GetBuildingsOfType<CropField>().ForEach(cropField =>
            {
                Crops crops = cropField.Crops;
                // Fields with nothing harvestable are skipped, so BeginHarvesting is never called
                // with an empty or invalid count.
                if(crops.HasAnyResourceToHarvest)
                {
                    int count = crops.Count - crops.ReservedCount;
                    // BeginHarvesting and EndHarvesting are called as a pair with the same -1
                    // argument, so the harvest that was opened is also closed.
                    crops.BeginHarvesting(-1, count);
                    crops.EndHarvesting(-1);
                }
            });
        }

        /// <summary>
        /// Unlike the random variants, this reads GetBuildingsOfType rather than the destroyable
        /// list, and destroys every match.
        /// </summary>
        public void DestroyAllBuildingsOfType(BuildingType buildingType)
        {
            _buildingService.GetBuildingsOfType<IBuilding>().Where(b => b.Type == buildingType).ForEach(b => b.Destroy());
        }

        /// <summary>
        /// Tolerance only moves one step at a time, so amount becomes that many Increment calls. A
        /// zero or negative amount changes nothing.
        /// </summary>
        public void IncreaseTolerance(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                _toleranceService.Tolerance.Increment();
            }
        }
        
        /// <summary>
        /// Mirrors IncreaseTolerance; a zero or negative amount does nothing.
        /// </summary>
        public void DecreaseTolerance(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                _toleranceService.Tolerance.Decrement();
            }
        }
        
        /// <summary>
        /// Same single-step loop for stability; for example, amount 3 gives three Increment calls.
        /// </summary>
        public void IncreaseStability(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                _stabilityService.Stability.Increment();
            }
        }
        
        /// <summary>
        /// Mirrors IncreaseStability with Decrement.
        /// </summary>
        public void DecreaseStability(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                _stabilityService.Stability.Decrement();
            }
        }

        public void ChangeFactionOpinion(Agent agent, FactionType id, int change)
        {
            agent.Opinions.ChangeOpinion(id, change);
        }

        /// <summary>
        /// The change is relative; a negative change lowers fear.
        /// </summary>
        public void ChangeAgentFear(Agent agent, int change)
        {
            agent.Fear.ChangeValue(change);
        }

        /// <summary>
        /// Goes through the agent service's own ForEach rather than ActiveAgents, unlike the
        /// faction-based fear change below.
        /// </summary>
        public void ChangeAllAgentsFear(int change)
        {
            _agentService.ForEach(agent => agent.Fear.ChangeValue(change), false);
        }
        /// <summary>
        /// Only active agents in the faction are changed, each by the same relative amount.
        /// </summary>
        public void ChangeFactionFear(FactionType factionType, int change)
        {
            _agentService.ActiveAgents
                .Where(agent => agent.Factions.IsInFaction(factionType))
                .ForEach(agent => agent.Fear.ChangeValue(change));
        }

        public void AddInnerConflictScore(InnerConflictType innerConflictType, FactionType factionType, int score)
        {
            _innerConflictService.AddScore(innerConflictType, factionType, score);
        }

        public void AddFreeSpiritualUpgrades(SpiritualUpgradeTreeType treeType, int amount)
        {
            // Works on the tree object itself, whereas progress changes go through the upgrades
            // service.
            _spiritualUpgradesService.GetTree(treeType).GiveFreeUpgrades(amount);
        }

        public void DisableSpiritualTree(SpiritualUpgradeTreeType treeType)
        {
            _spiritualUpgradesService.GetTree(treeType).SetEnabled(false);
        }

        public void DisableFaction(FactionType factionType)
        {
            _factionService.GetFaction(factionType).Disable();
        }

        /// <summary>
        /// Sets Status straight to Active, unlike DisableFaction, which calls the faction's Disable
        /// method.
        /// </summary>
        public void ActivateFaction(FactionType factionType)
        {
            _factionService.GetFaction(factionType).Status = FactionStatus.Active;
        }

        public void SetAgentTrait(Agent agent, BasicTraitType traitType, int value)
        {
            agent.BasicTraits.ByType(traitType).Set(value);
        }

        public void ScheduleEvent(EventId eventId, int ticksToShow)
        {
            _scheduledEventService.ScheduleEventInTicks(eventId, ticksToShow);
        }

        //One event will be scheduled based on the chance
        public void ScheduleEventWithChance(EventId eventId, int ticksToShow, float chance)
        {
            if (chance > 1.0f || chance < 0.0f)
            {
                throw new ArgumentException("Chance must be between the range of 0.0f - 1.0f",
                    nameof(chance));
            }

            // Scheduling only happens when the random roll on chance succeeds; otherwise the call
            // has no effect.
            if (chance.Evaluate()) _scheduledEventService.ScheduleEventInTicks(eventId, ticksToShow);
        }

        //Only one event in the list of events will be scheduled based on the respective chance
        public void ScheduleEventsWithChance(IDictionary<EventId, float> events, int ticksToShow)
        {
            var eventId = events.Keys.TakeRandomOne(key => events[key]);
            _scheduledEventService.ScheduleEventInTicks(eventId, ticksToShow);
        }
        
        /// <summary>
        /// Passes straight through to the low-need perk service, which does the conversion.
        /// </summary>
        public void ConvertAgentsWithWeirdPerkToInsanePerk()
        {
            _lowNeedPerkService.ConvertAgentsWithWeirdPerkToInsanePerk();
        }

        /// <summary>
        /// Walks every QuadrantId value, keeps only those that IsOutpostQuadrant accepts, and
        /// destroys each matching quadrant; Center is affected only if that check accepts it.
        /// </summary>
        public void DestroyAllOutpostQuadrants()
        {
            Enums.GetValues<QuadrantId>()
                .Where(qId => qId.IsOutpostQuadrant())
                .Select(qId => _quadrantService.GetQuadrant(qId))
                .ForEach(quadrant => quadrant.Destroy());
        }
    }
}
