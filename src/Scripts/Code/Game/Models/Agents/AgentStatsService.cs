/*
 * Keeps running counts of agent states for other systems to read and listen to. Per-quadrant
 * unemployment is rebuilt from the active agents whenever any agent's assigned building changes,
 * once in Initialize and again after loading, and each rebuild raises OnEmploymentCountChanged.
 * The danger, shock, water, sickness and insanity totals are recounted from scratch on every tick.
 * Each of those property setters raises its event only when the new total differs from the stored
 * one. Employment changes are only tracked after Initialize has set up the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Agents
{
    /// <summary>
    /// Snapshot of how many agents are assigned out of a total.
    /// </summary>
    public readonly struct AssignedAgentStats
    {
        public AssignedAgentStats(int numberOfAssignedAgents, int totalNumberOfAgents)
        {
            NumberOfAssignedAgents = numberOfAssignedAgents;
            TotalNumberOfAgents = totalNumberOfAgents;
        }
        
        public int NumberOfAssignedAgents { get; }
        public int TotalNumberOfAgents { get; }
        /// <summary>
        /// Derived rather than stored, e.g. 3 assigned of 10 total gives 7 available.
        /// </summary>
        public int NumberOfAvailableAgents => TotalNumberOfAgents - NumberOfAssignedAgents;
    }

    public class AgentStatsService : IAgentStatsService, IInitializable, IPersistenceObserver, Time.ITickable
    {
        public event EmploymentCountChangedHandler OnEmploymentCountChanged;
        
        public event AgentsInDangerChangedHandler OnAgentsInDangerChanged;
        private int _agentsInDanger = 0;
        public int AgentsInDanger
        {
            get => _agentsInDanger;
            private set
            {
                // Writing the same count again raises nothing, so listeners are notified only on
                // real changes, even though the tick writes every total each time.
                if (_agentsInDanger == value) return;
                _agentsInDanger = value;
                
                OnAgentsInDangerChanged?.Invoke(_agentsInDanger);
            }
        }
        public event AgentsInWaterChangedHandler OnAgentsInWaterChanged;
        private int _agentsInWater = 0;
        public int AgentsInWater
        {
            get => _agentsInWater;
            private set
            {
                if (value == _agentsInWater) return;
                
                _agentsInWater = value;
                OnAgentsInWaterChanged?.Invoke(_agentsInWater);
            }
        }
        
        public event AgentsInShockChangedHandler OnAgentsInShockChanged;
        private int _agentsInShock = 0;

        public int AgentsInShock
        {
            get => _agentsInShock;
            private set
            {
                if (_agentsInShock == value) return;
                _agentsInShock = value;
                
                OnAgentsInShockChanged?.Invoke(_agentsInShock);
            }
        }
        public event AgentsInShockChangedHandler OnAgentsBeingSickChanged;
        private int _agentsBeingSick = 0;

        public int AgentsBeingSick
        {
            get => _agentsBeingSick;
            private set
            {
                if (value == _agentsBeingSick) return;
                
                _agentsBeingSick = value;
                OnAgentsBeingSickChanged?.Invoke(_agentsBeingSick);
            }
        }

        /// <summary>
        /// Seeded with a zero for every QuadrantId in the constructor, then replaced by each
        /// rebuild with entries only for quadrants that have active agents. Quadrants absent from
        /// it read as zero through GetUnemployedAgentsInQuadrantCount.
        /// </summary>
        private IDictionary<QuadrantId, int> _quadrantUnemploymentCounts = new Dictionary<QuadrantId, int>();
        public int GlobalUnemployedAgentsCount => _quadrantUnemploymentCounts.Values.Sum();
        public int GetUnemployedAgentsInQuadrantCount(QuadrantId quadrantId) =>
            _quadrantUnemploymentCounts.TryGetValue(quadrantId, out int count) ? count : 0;

        public event InsaneAgentsCountChangedHandler OnInsaneAgentsCountChanged;
        private int _insaneAgentsCount = 0;
        public int InsaneAgentsCount
        {
            get => _insaneAgentsCount;
            private set
            {
                if (_insaneAgentsCount == value) return;
                _insaneAgentsCount = value;
                
                OnInsaneAgentsCountChanged?.Invoke(_insaneAgentsCount);
            }
        }
        
        private readonly IAgentService _agentService;
        private readonly IPerkService _perkService;
        private readonly ITileService _tileService;

        [Inject]
        public AgentStatsService(
            IAgentService agentService,
            IPerkService perkService,
            ITileService tileService
        )
        {
            _agentService = agentService;
            _perkService = perkService;
            _tileService = tileService;
            
            // Zero entries make the per-quadrant lookup and the global sum valid before the first
            // rebuild runs.
            Enums.GetValues<QuadrantId>().ForEach(quadrantId =>
            {
                _quadrantUnemploymentCounts.Add(quadrantId, 0);
            });
        }
        
        public void Initialize()
        {
            // Watches each active agent's assignment observable, so a change on any single agent
            // triggers a full recount rather than an incremental update.
            _agentService.ActiveAgents
                .Observe(agent => agent.OnAssignedBuildingChangedAsObservable())
                .Subscribe(_ => UpdateEmploymentStats())
                .AddToScene()
            ;       
            
            // Counts the agents already present, since the subscription only reacts to later
            // changes.
            UpdateEmploymentStats();
        }
        
        public void Tick(Tick tick)
        {
            UpdatesStats();
        }

        private void UpdateEmploymentStats()
        {
            // Groups active agents by quadrant and counts those without a building, e.g. a
            // quadrant with one assigned and two unassigned agents maps to 2.
            _quadrantUnemploymentCounts = _agentService.ActiveAgents
                .GroupBy(agent => agent.QuadrantId)
                .ToDictionary(
                    group => group.Key,
                    group => group.Count(agent => ! agent.IsAssignedToABuilding)
                );
            
            OnEmploymentCountChanged?.Invoke();
        }
        
        private void UpdatesStats()
        {
            // Totals are gathered in locals and assigned once after the loop, so each setter fires
            // at most once per tick with the final value rather than once per agent. A single
            // agent can add to several counters.
            var agentsInDanger = 0;
            var agentsInShock = 0;
            var agentsInWater = 0;
            var agentsBeingSick = 0;
            
            _agentService.ForEach(agent =>
            {
                if (agent.Fear.IsInTheDark)
                {
                    agentsInDanger++;
                }
                if (agent.CurrentBehaviour == BehaviourType.InShock)
                {
                    agentsInShock++;
                }
                // Looks up the tile under the agent; any water level other than None counts it as
                // in water.
                if (_tileService.Get(agent.CurrentPosition).TileWater.WaterLevel != WaterLevel.None)
                {
                    agentsInWater++;
                }
                if (_perkService.AgentHasPerk(agent.Id, PerkType.Sick))
                {
                    agentsBeingSick++;
                }
            }, false);

            AgentsInDanger = agentsInDanger;
            AgentsInShock = agentsInShock;
            // Insanity comes straight from the agent service's collection instead of being counted
            // in the loop.
            InsaneAgentsCount = _agentService.InsaneAgents.Count;
            AgentsInWater = agentsInWater;
            AgentsBeingSick = agentsBeingSick;
        }

        /// <summary>
        /// Rebuilds employment counts right after a load, so they match the loaded agents without
        /// waiting for an assignment change.
        /// </summary>
        public void OnLoaded() => UpdateEmploymentStats();
    }
}
