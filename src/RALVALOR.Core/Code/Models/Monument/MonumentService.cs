/*
 * Owns at most one monument at a time and exposes it as an optional. Create builds a new one at a
 * position, and Load rebuilds one from the repository's DTO. Both pass through CreateInternal,
 * which stores the monument and raises OnMonumentCreated. Tick forwards to the monument when one
 * is present, and Save writes its DTO to the repository.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Zenject;
using Zenject;

namespace RALVALOR.Core.Models.Monument {
    public class MonumentService : IMonumentService, IPersistenceService {
        private readonly IMonumentBalancing _balancing;
        private readonly IMonumentRepository _repository;
        /// <summary>
        /// Resolved through Value only when an agent lookup runs, not in the constructor.
        /// </summary>
        private readonly ILazyInject<IAgentService> _agentService;
        private readonly IPerkService _perkService;
        private Monument _monument;
        
        public event MonumentCreatedHandler OnMonumentCreated;
        /// <summary>
        /// Stays empty until Create or Load succeeds, so callers check IsPresent first.
        /// </summary>
        public Optional<IMonument> Monument { get; private set; }

        [Inject]
        public MonumentService(Balancing balancing, IMonumentRepository repository, ILazyInject<IAgentService> agentService, IPerkService perkService) {
            _repository = repository;
            _agentService = agentService;
            _perkService = perkService;
            _balancing = balancing.Monument;
            Monument = Optional<IMonument>.Empty;
        }
        
        public void Tick(Tick tick) {
            if (Monument.IsPresent) {
                Monument.Value.Tick(tick);   
            }
        }

        public IMonument Create(Position position) {
            Monument monument = new Monument(_balancing, GetNotInsaneAgents, GetAgent);
            monument.Initialize(position);
            CreateInternal(monument);
            return monument;
        }
        
        private IEnumerable<Agent> GetNotInsaneAgents() {
            return _agentService.Value.ActiveAgents;
        }

        /// <summary>
        /// Returns null rather than an empty optional when no agent has the id, because the
        /// monument's resolver takes plain agents.
        /// </summary>
        private Agent GetAgent(int agentId) {
            var agent = _agentService.Value.FindById(agentId);
            
            return agent.IsEmpty ? null : agent.Value;
        }
        
        /// <summary>
        /// Calling Create or Load again replaces the current monument and raises the event again.
        /// </summary>
        private void CreateInternal(Monument monument) {
            _monument = monument;
            Monument = Optional.Of<IMonument>(_monument);
            OnMonumentCreated?.Invoke();
        }
        
        public void Save() {
            if (Monument.IsPresent) {
                _repository.Save(_monument.ToDto());
            }
        }

        public void Load() {
            var dto = _repository.FindOne();
            // When nothing is saved, Monument stays empty and no event is raised.
            if (dto.IsEmpty) {
                return;
            }

            MonumentDto monumentDto = dto.Value;
            Monument monument = new Monument(_balancing, GetNotInsaneAgents, GetAgent);
            monument.InitializeFromDto(monumentDto);
            CreateInternal(monument);
        }
    }
}
