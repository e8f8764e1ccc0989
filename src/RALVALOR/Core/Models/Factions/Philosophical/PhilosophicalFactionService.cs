/*
 * At construction, creates one PhilosophicalFaction for each pair of QuadrantId and
 * PhilosophyType, grouped by quadrant, each linked to the global faction of the same philosophy.
 * Each instance reads the active agents of its own quadrant through a delegate. Save rewrites the
 * repository from every instance. Load only restores Sentiment onto the instances that already
 * exist.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public class PhilosophicalFactionService : IPhilosophicalFactionService, IPersistenceService
    {
        public IEnumerable<IPhilosophicalFaction> PhilosophicalFactions => _philosophicalFactions.Values.SelectMany(factions => factions);

        private readonly IDictionary<QuadrantId, IList<IPhilosophicalFaction>> _philosophicalFactions = new Dictionary<QuadrantId, IList<IPhilosophicalFaction>>();
        private readonly IFactionService _factionService;
        private readonly IAgentService _agentService;
        private readonly IPhilosophicalFactionRepository _repository;

        [Inject]
        public PhilosophicalFactionService(IFactionService factionService, IAgentService agentService, IPhilosophicalFactionRepository repository)
        {
            _factionService = factionService;
            _agentService = agentService;
            _repository = repository;

            CreateQuadrantScopedFactions();
        }

        public IPhilosophicalFaction GetFaction(PhilosophyType philosophyType, QuadrantId quadrantId)
        {
            // Throws KeyNotFoundException for an unknown quadrant and InvalidOperationException if
            // the philosophy is absent, instead of returning null.
            return _philosophicalFactions[quadrantId].First(faction => faction.PhilosophyType == philosophyType);
        }

        private void CreateQuadrantScopedFactions()
        {
            Enums.GetValues<QuadrantId>().ForEach(quadrantId =>
            {
                _philosophicalFactions.Add(quadrantId, new List<IPhilosophicalFaction>());

                Enums.GetValues<PhilosophyType>().ForEach(philosophyType =>
                {
                    PhilosophicalFaction philosophicalFaction = new(_factionService.GetFaction(philosophyType.ToFaction()), philosophyType, quadrantId,
                        () => _agentService.ActiveAgents.Where(agent => agent.QuadrantId == quadrantId));

                    _philosophicalFactions[quadrantId].Add(philosophicalFaction);
                });
            });
        }

        public void Save()
        {
            // Clearing first means the repository ends up holding exactly the current instances.
            _repository.RemoveAll();

            _philosophicalFactions.SelectMany(kvp => kvp.Value).ForEach(philosophicalFaction =>
            {
                _repository.Save(philosophicalFaction.ToDto());
            });
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                // Assigning through the property clamps the value and raises OnChanged when it
                // differs from the current one.
                GetFaction(dto.Id.PhilosophyType, dto.Id.QuadrantId).Sentiment = dto.Sentiment;
            });
        }
    }
}
