    /*
     * Holds one behaviour instance for each of agents, antelopes, outpost caravans and trade
     * caravans, and exposes each through its interface. Save reads every behaviour's running-node
     * entries into a single BehavioursDto and hands it to the injected repository. Load reads that
     * dto back from the repository and passes each list to the behaviour of the same kind, which
     * matches entries to its nodes by id.
     */
    using System.Linq;
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.AnimalBehaviours;
    using RALVALOR.Core.CaravanBehaviour.Behaviours;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Animals;
    using RALVALOR.Core.Models.Caravan;
    using RALVALOR.Core.Persistence;
    using Zenject;
    
    namespace RALVALOR.Core.BehaviourTree {
        /// <summary>
        ///     Interface for saving and loading behaviours. Collects all behaviours
        /// </summary>
        public class Behaviours : IPersistenceService {
            private readonly StandardBehaviour _agentBehaviour = new StandardBehaviour();
            private readonly AntelopeBehaviour _antelopeBehaviour = new AntelopeBehaviour();

            private readonly IBehavioursRepository _repository;
            private readonly OutpostCaravanBehaviour _outpostCaravanBehaviour = new OutpostCaravanBehaviour();
            private readonly TradeCaravanBehaviour _tradeCaravanBehaviour = new TradeCaravanBehaviour();

            [Inject]
            public Behaviours(IBehavioursRepository repository) {
                _repository = repository;
            }

            public IBehaviour<Agent> AgentBehaviour => _agentBehaviour;
            public IBehaviour<Antelope> AntelopeBehaviour => _antelopeBehaviour;
            public IBehaviour<OutpostCaravan> OutpostCaravanBehaviour => _outpostCaravanBehaviour;
            public IBehaviour<TradeCaravan> TradeCaravanBehaviour => _tradeCaravanBehaviour;

            public void Save() {
                // Sorting by subject id gives the saved lists a fixed order no matter how the
                // dictionaries enumerate, and ToList runs each lazy iterator right away, so the
                // dto holds the state as it is at save time.
                _repository.Save(new BehavioursDto(_agentBehaviour.RunningNodeEntryDtos.OrderBy(node => node.SubjectId).ToList(),
                    _antelopeBehaviour.RunningNodeEntryDtos.OrderBy(node => node.SubjectId).ToList(),
                    _outpostCaravanBehaviour.RunningNodeEntryDtos.OrderBy(node => node.SubjectId).ToList(),
                    _tradeCaravanBehaviour.RunningNodeEntryDtos.OrderBy(node => node.SubjectId).ToList()));
            }

            public void Load() {
                // Load relies on the repository already holding a dto, such as one placed there by
                // BehavioursRepository.Read.
                BehavioursDto dto = _repository.FindOne().Value;
                _agentBehaviour.Update(dto.AgentRunningNodeEntries);
                _antelopeBehaviour.Update(dto.AntelopeRunningNodeEntries);
                _outpostCaravanBehaviour.Update(dto.OutpostCaravanRunningNodeEntries);
                _tradeCaravanBehaviour.Update(dto.TradeCaravanRunningNodeEntries);
            }
        }
    }
