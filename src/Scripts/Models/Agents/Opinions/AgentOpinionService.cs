/*
 * Keeps one AgentOpinions per agent id in memory and moves them to and from the repository.
 * FindOrCreate builds a missing entry on first request and caches it. Save clears the repository
 * and writes every entry sorted by id. Load merges saved data into memory: an id already present
 * gets each stored value applied through ChangeOpinion, which adds to the current value with
 * clamping instead of replacing it, while an unknown id is rebuilt from its DTO.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public class AgentOpinionService : IAgentOpinionService
    {
        private readonly Modifiers _modifiers;
        private readonly IAgentOpinionsRepository _repository;
        private readonly IDictionary<int, AgentOpinions> _agentOpinions = new Dictionary<int, AgentOpinions>();

        [Inject]
        public AgentOpinionService(Modifiers modifiers, IAgentOpinionsRepository repository)
        {
            _modifiers = modifiers;
            _repository = repository;
        }

        public IAgentOpinions FindOrCreate(int id)
        {
            if (_agentOpinions.TryGetValue(id, out var agentOpinions))
            {
                return agentOpinions;
            }

            var newEntity = new AgentOpinions(_modifiers.Agent.Opinions, id);
            _agentOpinions.Add(id, newEntity);
            return newEntity;
        }

        public void Save()
        {
            // Clearing first means the repository ends up holding exactly the in-memory set.
            _repository.RemoveAll();
            _agentOpinions.Values.OrderBy(entity => entity.Id).ForEach(entity => _repository.Save(entity.ToDto()));
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                if (_agentOpinions.TryGetValue(dto.Id, out var agentOpinions))
                {
                    foreach (var pair in dto.Agents)
                    {
                        // Stored values are added, not assigned: an in-memory opinion of 10 with a
                        // stored 45 becomes Clamp(55) = 50, not 45. ChangeOpinion also throws if a
                        // stored agent id equals the entry's own id.
                        agentOpinions.ChangeOpinion(pair.Key, pair.Value);
                    }
                    foreach (var pair in dto.FactionOpinions)
                    {
                        agentOpinions.ChangeOpinion(pair.Key, pair.Value);
                    }
                }
                else
                {
                    // The model built here uses the dictionaries produced by the DTO's properties.
                    _agentOpinions.Add(dto.Id, dto.ToModel(_modifiers.Agent.Opinions));
                }
            });
        }
    }
}
