/*
 * Accumulates a run's statistics and folds them into a single score: ticks survived (reported as
 * days), agent counts, building upgrades and resources produced. Callers report events through the
 * Has and Was methods, and Tick counts ticks. ToDto and the DTO constructor carry the values out
 * to and back from a save.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Serialization.Types;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Game
{
    public class GameStats : ITickable
    {
        public int AgentsSurvived { get; private set; }
        
        public int TotalNumberOfAgents { get; private set; }
        
        private int _ticksSurvived;

        public int DaysSurvived => RALVALOR.Core.Time.Tick.ToDay(_ticksSurvived);
        
        public int NumberOfBuildingUpgrades { get; private set; }
        
        /// <summary>
        /// Starts with an entry of 0 for every ResourceType value, so the += in
        /// ResourcesWereProduced always finds its key.
        /// </summary>
        private readonly IDictionary<ResourceType, float> _resourcesProduced = Enums.GetValues<ResourceType>()
            .ToDictionary(key => key, _ => 0f);

        public int ResourcesProduced => Mathf.FloorToInt(_resourcesProduced.Values.Sum());

        /// <summary>
        /// Example: 5 days, 8 agents in total, 6 surviving, 2 upgrades and 120.7 resources give 500
        /// + 80 + 120 + 100 + 120 = 920.
        /// </summary>
        public int Score => DaysSurvived * 100 + TotalNumberOfAgents * 10 + AgentsSurvived * 20 + NumberOfBuildingUpgrades * 50 + ResourcesProduced; 

        public GameStats()
        {
        }

        public GameStats(GameStatsDto dto)
        {
            AgentsSurvived = dto.AgentsSurvived;
            TotalNumberOfAgents = dto.TotalNumberOfAgents;
            _ticksSurvived = dto.TicksSurvived;
            NumberOfBuildingUpgrades = dto.NumberOfBuildingUpgrades;
            foreach (var (resourceType, amount) in dto.ResourcesProduced)
            {
                _resourcesProduced[resourceType] = amount;
            }
        }

        public void Tick(Tick _)
        {
            _ticksSurvived++;
        }

        public void AgentHasSpawned()
        {
            AgentsSurvived++;
            TotalNumberOfAgents++;
        }
        
        /// <summary>
        /// AgentsSurvived counts spawned agents, minus those that disappeared or became insane,
        /// plus those that reappeared.
        /// </summary>
        public void AgentHasDisappeared()
        {
            AgentsSurvived--;
        }

        public void AgentHasReappeared()
        {
            AgentsSurvived++;
        }
        
        public void AgentHasBecomeInsane()
        {
            AgentsSurvived--;
        }

        public void BuildingUpgradeWasUnlocked()
        {
            NumberOfBuildingUpgrades++;
        }

        public void ResourcesWereProduced(ResourceType resourceType, float amount)
        {
            _resourcesProduced[resourceType] += amount;
        }
        
        public GameStatsDto ToDto()
        {
            // The resource dictionary is passed as is; no copy is made here.
            return new GameStatsDto(AgentsSurvived, TotalNumberOfAgents, _ticksSurvived, NumberOfBuildingUpgrades, _resourcesProduced);
        }
    }
}
