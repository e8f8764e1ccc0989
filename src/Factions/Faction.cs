/*
 * Models a faction as a list of agent members with a status and a strength, where strength is the
 * sum of each member's opinion of the faction's type; the file also holds the faction's save form
 * and repository. Adding an agent links both sides, recomputes strength, raises the size event,
 * and subscribes to the agent's disappearance and opinion changes. Those subscriptions are kept
 * per agent id and disposed on removal or on Dispose.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Factions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Factions {

    public class Faction : IFaction {
        public event SizeChangedHandler OnSizeChanged;
        public event StrengthChangedHandler OnStrengthChanged;
        public event StatusChangedHandler OnStatusChanged;

        // Data
        public bool Enabled { get; }
        public IList<FactionType> FactionsInConflict { get; } = new List<FactionType>();
        public FactionType Type { get; }
        public FactionClusterType Cluster => Type.ToCluster();

        /// <summary>
        /// The status event fires only when the value actually differs, so setting the same status
        /// is silent.
        /// </summary>
        public FactionStatus Status {
            get => _status;
            set {
                var oldValue = _status;
                _status = value;
                if (oldValue != _status) {
                    OnStatusChanged?.Invoke(_status);
                }
            }
        }

        private FactionStatus _status;

        public int Size => _agents.Count;

        public float Strength {
            get => _strength;
            private set {
                var oldValue = _strength;
                _strength = value;
                // Any nonzero difference raises the strength event; recomputing an equal sum stays
                // silent.
                if (Math.Abs(oldValue - _strength) > 0) {
                    OnStrengthChanged?.Invoke(_strength);
                }
            }
        }

        private readonly IList<Agent> _agents = new List<Agent>();
        /// <summary>
        /// Holds one subscription bundle per member, keyed by agent id. Remove disposes the entry
        /// and drops it.
        /// </summary>
        private readonly IDictionary<int, CompositeDisposable> _agentDisposables = new Dictionary<int, CompositeDisposable>();
        private float _strength;

        public Faction(FactionBalancing balancing, FactionType factionType) {
            Type = factionType;
            Enabled = balancing.Enabled;
            _status = FactionStatus.Inactive;
        }

        /// <summary>
        /// Throws for an existing member. Unless skipPreconditions is true, it also throws when the
        /// faction is not active.
        /// </summary>
        public void Add(Agent agent, bool skipPreconditions = false) {
            if (_agents.Contains(agent)) {
                throw new InvalidOperationException($"Cannot add agent {agent} to faction {Type} because it is already a member.");
            }

            if (Status != FactionStatus.Active && !skipPreconditions) {
                throw new InvalidOperationException($"Cannot add agent {agent} to faction {Type} because it is not active.");
            }

            _agents.Add(agent);
            agent.Factions.Add(this);
            CalculateStrength();
            OnSizeChanged?.Invoke(Size);

            var disposables = new CompositeDisposable();

            // A disappearing agent removes itself, which also disposes these subscriptions.
            agent.OnDisappearedAsObservable()
                .Subscribe(_ => Remove(agent))
                .AddTo(disposables);

            agent.Opinions.OnOpinionsChangedAsObservable()
                .Subscribe(_ => CalculateStrength())
                .AddTo(disposables);

            // Dictionary.Add throws if this id is already present.
            _agentDisposables.Add(agent.Id, disposables);
        }

        public void Remove(Agent agent) {
            if (!_agents.Contains(agent)) {
                throw new InvalidOperationException($"Cannot remove agent {agent} from faction {Type} because it is not a member.");
            }

            _agents.Remove(agent);
            agent.Factions.Remove(this);
            // Disposing here stops opinion changes from triggering strength recomputation for an
            // agent no longer counted.
            _agentDisposables[agent.Id].Dispose();
            _agentDisposables.Remove(agent.Id);
            CalculateStrength();
            OnSizeChanged?.Invoke(Size);
        }

        /// <summary>
        /// Only disabling twice throws. Any other status moves to Disabled and raises the status
        /// event.
        /// </summary>
        public void Disable() {
            if (Status == FactionStatus.Disabled) {
                throw new InvalidOperationException($"Cannot disable faction: {Type} as it is already disabled.");
            }

            Status = FactionStatus.Disabled;
        }

        /// <summary>
        /// Stores only member ids and status. Strength is not saved and is recomputed as members
        /// are added.
        /// </summary>
        public FactionDto ToDto() {
            var agents =
                from agent in _agents
                select agent.Id;

            return new FactionDto(Type, agents.ToList(), Status);
        }

        public IEnumerable<Agent> Members => _agents;

        public void RegisterConflictWith(FactionType factionType) {
            FactionsInConflict.Add(factionType);
        }

        public void UnregisterConflict(FactionType factionType) {
            FactionsInConflict.Remove(factionType);
        }

        /// <summary>
        /// For example, two members with opinions 0.5 and -0.2 give a strength of 0.3; no members
        /// give 0.
        /// </summary>
        private void CalculateStrength() =>
            Strength = _agents.Sum(agent => agent.Opinions.GetOpinion(Type));

        /// <summary>
        /// Disposes every member's subscriptions but leaves the dictionary and member list
        /// unchanged.
        /// </summary>
        public void Dispose() => _agentDisposables.Values.ForEach(disposable => disposable.Dispose());
    }

    public static class FactionClusterTypeExtensions {

        /// <summary>
        /// Builds a key such as factionClusterType.&lt;cluster&gt;.name in the Tribe table from the
        /// enum name.
        /// </summary>
        public static Localization.LocaKey ToNameLocaKey(this FactionClusterType type) =>
            new Localization.LocaKey(
                Localization.TableReferenceId.Tribe,
                $"factionClusterType.{type}.name");
    }

    /// <summary>
    /// Unity serialises the private fields. The parameterless constructor serves deserialisation,
    /// while the read-only properties expose the values.
    /// </summary>
    [Serializable]
    public class FactionDto : IDto<FactionType> {
        public FactionType Id => id;
        public List<int> Agents => agents;
        public FactionStatus Status => status;

        public FactionDto() { }

        public FactionDto(FactionType id, List<int> agents, FactionStatus status) {
            this.id = id;
            this.agents = agents;
            this.status = status;
        }

        [UnityEngine.SerializeField] private FactionType id;
        [UnityEngine.SerializeField] private List<int> agents;
        [UnityEngine.SerializeField] private FactionStatus status;
    }

    public class FactionRepository : Repository<FactionType, FactionDto>, IFactionRepository {

        /// <summary>
        /// Read loads the saved faction records into the repository. Write replaces the save data's
        /// list with every stored record.
        /// </summary>
        public override void Read(GameData data) => SaveAll(data.factions);

        public override void Write(GameData data) => data.factions = FindAll().ToList();
    }
}
