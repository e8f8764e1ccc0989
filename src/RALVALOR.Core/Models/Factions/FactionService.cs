/*
 * Owns one Faction per FactionType and, every UpdateFrequency rounds, moves agents into and out of
 * active factions based on their opinions. For each agent the leave checks run before the join
 * checks, so an agent that drops a faction can pick a preferred one in the same pass. Within a
 * cluster an agent joins only the faction it rates highest among those it may join. Save rewrites
 * the repository from scratch. Load restores status and membership onto factions the constructor
 * already created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Factions
{
    public class FactionService : IFactionService, RALVALOR.Core.Time.ITickable, IPersistenceService, IDisposable
    {
        public IEnumerable<IFaction> Factions => _factions;

        private readonly IAgentService _agentService;
        private readonly Balancing _balancing;
        private readonly IFactionRepository _repository;

        private readonly IList<IFaction> _factions = new List<IFaction>();
        /// <summary>
        /// Recomputed on each access, so a status change takes effect on the next call.
        /// </summary>
        private IList<IFaction> EnabledFactions => _factions.Where(faction => faction.Status == FactionStatus.Active).ToList();

        [Inject]
        public FactionService(IAgentService agentService, Balancing balancing, IFactionRepository repository)
        {
            _agentService = agentService;
            _balancing = balancing;
            _repository = repository;

            CreateFactions();
        }

        public IFaction GetFaction(FactionType factionType)
        {
            return _factions.FirstOrDefault(faction => faction.Type == factionType);
        }

        public bool CanJoinFaction(Agent agent, FactionType factionType)
        {
            return CanJoinFaction(agent, GetFaction(factionType));
        }

        public void Tick(Tick tick)
        {
            // Example: with UpdateFrequency 5, rounds 0, 5 and 10 run the update and all other
            // rounds return early.
            if (tick.Round % _balancing.Factions.UpdateFrequency != 0)
            {
                return;
            }

            UpdateAgentFactions();
        }

        private void CreateFactions()
        {
            Enums.GetValues<FactionType>().ForEach(factionType =>
            {
                Faction faction = new(_balancing.Factions.GetForType(factionType), factionType);
                _factions.Add(faction);
            });
        }

        private void UpdateAgentFactions()
        {
            _agentService.ForEach(agent =>
            {
                // Leaving first frees the cluster slot, because CanJoinFaction rejects agents that
                // are already in a faction of the same cluster.
                AttemptToLeaveFactions(agent);
                AttemptToJoinFactions(agent);
            }, false);
        }

        private void AttemptToJoinFactions(Agent agent)
        {
            EnabledFactions.Where(faction => CanJoinFaction(agent, faction))
                .GroupBy(faction => faction.Cluster)
                .ForEach(clusterGrouping =>
                {
                    // Groups are never empty, so First cannot throw. OrderByDescending is stable,
                    // so a tie goes to the faction that comes first in _factions, which is enum
                    // order.
                    clusterGrouping.OrderByDescending(faction => agent.Opinions.GetOpinion(faction.Type))
                        .First()
                        .Add(agent);
                });
        }

        private void AttemptToLeaveFactions(Agent agent)
        {
            EnabledFactions.ForEach(faction =>
            {
                if (ShouldLeaveFaction(agent, faction))
                {
                    faction.Remove(agent);
                }
            });
        }

        private static bool CanJoinFaction(Agent agent, IFaction faction)
        {
            // Rejecting members of any faction in the same cluster keeps each agent in at most one
            // faction per cluster.
            if (agent.Factions.IsInAFactionOfSameCluster(faction.Type) ||
                agent.Factions.IsInFaction(faction.Type))
            {
                return false;
            }

            // Only join a faction if the agents opinion is more than neutral
            if (agent.Opinions.GetOpinion(faction.Type).ToFactionOpinionCategory() <= FactionOpinionCategory.Neutral)
            {
                return false;
            }
            
            return true;
        }

        private static bool ShouldLeaveFaction(Agent agent, IFaction faction)
        {
            if (!agent.Factions.IsInFaction(faction.Type))
            {
                return false;
            }

            // Should always leave the faction if the agents opinion is no longer more than neutral
            if (agent.Opinions.GetOpinion(faction.Type).ToFactionOpinionCategory() <= FactionOpinionCategory.Neutral)
            {
                return true;
            }

            // Or if this is not the faction of its cluster the agent likes most
            if (agent.Factions.GetHighestOpinionFactionOfCluster(faction.Cluster) == faction.Type)
            {
                return false;
            }

            return true;
        }

        public void Save()
        {
            // Clearing first means the repository ends up holding exactly the current factions and
            // nothing left over.
            _repository.RemoveAll();

            _factions.ForEach(faction => { _repository.Save(faction.ToDto()); });
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                // GetFaction returns null for a type it does not know, so every saved Id must
                // match a faction created in the constructor.
                IFaction faction = GetFaction(dto.Id);
                faction.Status = dto.Status;

                dto.Agents
                    .Select(id => _agentService.FindById(id))
                    .ForEach(agent =>
                    {
                        // Saved agent ids that no longer resolve are skipped silently.
                        if (agent.IsPresent)
                        {
                            faction.Add(agent.Value, true);
                        }
                    });
            });
        }

        public void Dispose()
        {
            _factions.ForEach(faction => faction.Dispose());
        }
    }
}
