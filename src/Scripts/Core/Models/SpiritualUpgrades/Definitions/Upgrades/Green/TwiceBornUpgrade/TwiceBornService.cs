/*
 * Brings back an agent that disappeared, once per agent, while the TwiceBorn modifier is active. A
 * disappearance puts the agent into a countdown map keyed by agent id. Each Tick lowers every
 * countdown, and when one reaches zero the agent reappears at a random spot at a set distance from
 * the fire. That agent also gets the TwiceBorn perk, so it is never queued again. If the modifier
 * is turned on outside of a save restore, every waiting agent respawns at once. Save and Load copy
 * the map to and from the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    public class TwiceBornService : ITwiceBornService
    {
        private readonly ITwiceBornRepository _repository;
        private readonly SpiritualUpgrades _spiritualUpgrades;
        
        private readonly ISaveGamePersistenceStatusService _saveGamePersistenceStatusService;
        private readonly Modifiers _modifiers;
        private readonly IAgentService _agentService;
        private readonly IPerkService _perkService;
        
        /// <summary>
        /// Agent id to ticks left before respawn. Disappearances and Load add entries, and only
        /// RespawnAgent removes them.
        /// </summary>
        private readonly IDictionary<int, int> _disappearedAgents = new Dictionary<int, int>();
        private int _respawnTime;
        private int _distanceFromFireSpawnRadius;

        private readonly ITheFireService _theFireService;

        private bool TwiceBornActive => _modifiers.Agent.SpiritualUpgrades.TwiceBornActive;

        [Inject]
        public TwiceBornService(IAgentService agentService, IPerkService perkService, ITwiceBornRepository repository, ITheFireService theFireService, SpiritualUpgrades spiritualUpgrades, ISaveGamePersistenceStatusService saveGamePersistenceStatusService, Modifiers modifiers)
        {
            _agentService = agentService;
            _perkService = perkService;
            _repository = repository;
            _theFireService = theFireService;
            _spiritualUpgrades = spiritualUpgrades;
            _saveGamePersistenceStatusService = saveGamePersistenceStatusService;
            _modifiers = modifiers;
        }

        public void Initialize()
        {
            TwiceBornUpgrade upgrade = _spiritualUpgrades.TwiceBornUpgrade;
            // Both values are read once here, so later changes to the upgrade definition are not
            // picked up.
            _respawnTime = upgrade.TicksUntilRebirth;
            _distanceFromFireSpawnRadius = upgrade.DistanceFromFireSpawnRadius;
            _agentService.OnAgentDisappearedAsObservable().Subscribe(tuple =>
            {
                (Agent agent, _) = tuple;
                OnAgentDisappeared(agent);
            }).AddToScene();

            //Note: for save/loading
            _modifiers.Agent.SpiritualUpgrades.TwiceBornActiveModifications
                .OnChangedAsObservable().Subscribe(_ =>
                {
                    // Skipped while a save is restored, so loaded countdowns are kept instead of
                    // every waiting agent respawning at once.
                    if (_saveGamePersistenceStatusService.Status == SaveGamePersistenceStatus.Restoring)
                        return;

                    if (TwiceBornActive)
                        OnUpgradeChosen();
                }).AddToScene();
        }

        public void Tick(Tick tick)
        {
            // While the modifier is inactive, countdowns are frozen, but disappearing agents are
            // still added to the map.
            if (!TwiceBornActive)
                return;
            
            // The keys are copied first because the loop writes to the map and RespawnAgent
            // removes entries from it.
            foreach (var agentId in _disappearedAgents.Keys.ToList())
            {
                int ticksUntilRespawn = _disappearedAgents[agentId];
                // With a respawn time of 3, the stored count goes to 2 and then 1, and the third
                // active tick reaches 0 and respawns the agent. A time of 0 or 1 respawns on the
                // first tick.
                ticksUntilRespawn--;
                if (ticksUntilRespawn > 0)
                {
                    _disappearedAgents[agentId] = ticksUntilRespawn;
                    continue;
                }

                var agentOptional = _agentService.FindById(agentId);
                // If no agent with this id is found, the entry stays at its last stored count and
                // the lookup is tried again on every tick.
                if (agentOptional.IsPresent)
                    RespawnAgent(agentOptional.Value);
            }
        }

        private void OnAgentDisappeared(Agent agent)
        {
            if (_perkService.AgentHasPerk(agent.Id, PerkType.TwiceBorn))
                return;

            // A second disappearance for an agent that is still waiting throws, because each agent
            // holds at most one countdown.
            if (_disappearedAgents.ContainsKey(agent.Id))
                throw new Exception($"Agent {agent.Id} already disappeared.");

            _disappearedAgents.Add(agent.Id, _respawnTime);
        }

        private void OnUpgradeChosen()
        {
            RespawnAllAgents();
        }

        private void RespawnAllAgents()
        {
            // ToList collects the agents before any respawn, because RespawnAgent removes keys
            // from the same map being enumerated.
            _disappearedAgents.Keys
                .Select(agentId => _agentService.FindById(agentId))
                .Where(agentOptional => agentOptional.IsPresent)
                .Select(agentOptional => agentOptional.Value)
                .ToList()
                .ForEach(RespawnAgent);
        }

        private void RespawnAgent(Agent agent)
        {
            if (!_disappearedAgents.ContainsKey(agent.Id))
                throw new Exception($"Agent {agent.Id} did not disappear.");

            _disappearedAgents.Remove(agent.Id);
            // The perk makes OnAgentDisappeared ignore any later disappearance of this agent.
            _perkService.Add(PerkType.TwiceBorn, new[] {agent.Id});
            
            Position reappearPosition = GetAgentReappearPosition();
            agent.Reappear(ReappearingReason.TwiceBorn, reappearPosition);
        }

        private Position GetAgentReappearPosition() {
            return _theFireService.TheFire.Center.AtDistance(_distanceFromFireSpawnRadius).TakeRandomOne();
        }

        #region Persistence

        public void Save()
        {
            // The repository is cleared first so agents that respawned since the last save leave
            // no old records behind.
            _repository.RemoveAll();
            _disappearedAgents.ForEach(kvp => {
                var (agentId, ticksUntilRebirth) = kvp;
                TwiceBornDto data = new TwiceBornDto(agentId, ticksUntilRebirth);
                _repository.Save(data);
            });
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                int agentId = dto.Id;
                int ticksUntilRebirth = dto.TicksUntilRebirth;
                // An agent already in the map keeps its current countdown, and a saved record for
                // it is ignored.
                if (!_disappearedAgents.ContainsKey(agentId))
                    _disappearedAgents.Add(agentId, ticksUntilRebirth);
            });
        }

        #endregion
    }
}
