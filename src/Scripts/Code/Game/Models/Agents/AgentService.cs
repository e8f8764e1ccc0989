/*
 * Tracks every agent and moves each one between the active, insane, on-journey and disappeared
 * collections. Changes are not applied when they happen. Agent events subscribed in Initialize,
 * and calls to SpawnAgent, only add entries to pending lists. Commit then applies those lists in a
 * fixed order while holding a lock on ActiveAgents. A per-position index follows each agent's move
 * and disappear events, and an id dictionary backs lookups. Initialize must run before agents
 * raise events, and nothing queued becomes visible until Commit is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents.Insanity;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentService : IAgentService, IInitializable
    {
        public event AgentSpawnedHandler OnAgentSpawned;
        public event AgentDisappearedHandler OnAgentDisappeared;
        public event AgentReappearedHandler OnAgentReappeared;
        public event AgentBecameInsaneHandler OnAgentBecameInsane;
        
        /// <summary>
        /// All active agents, sorted by id ascendent.
        /// </summary>
        public IReactiveCollection<Agent> AliveAgents { get; } = new ReactiveCollection<Agent>();
        /// <summary>
        /// Holds agents that are neither on a journey nor insane nor disappeared. This instance is
        /// also the lock object for snapshots and for every batch applied in Commit.
        /// </summary>
        public IReactiveCollection<Agent> ActiveAgents { get; } = new ReactiveCollection<Agent>();

        /// <summary>
        /// This is a snapshot of agent in case you need to alter agent collection during iteration.
        /// Keep in mind that if one agent disappears during an iteration it won't disappear for this
        /// snapshot. Snapshot created on each call.
        /// </summary>
        public IList<Agent> ActiveAgentsSnapshot
        {
            get
            {
                // Takes the same lock as the Commit steps, so a snapshot never captures a batch
                // that is only half applied.
                lock (ActiveAgents)
                {
                    return ActiveAgents.ToList();
                }
            }
        }

        /// <summary>
        /// Filters a fresh snapshot, so callers may make agents disappear while iterating. The
        /// disappearance itself only lands at the next Commit.
        /// </summary>
        public IEnumerable<Agent> SafeAgentsToDisappear => ActiveAgentsSnapshot.Where(agent => ! agent.CurrentBehaviourCannotBeInterrupted);

        public IReactiveCollection<Agent> DisappearedAgents { get; } = new ReactiveCollection<Agent>();
        
        /// <summary>
        /// Filled on spawn and by AddDisappearedAgent, and never removed from here. FindById
        /// therefore still finds disappeared agents.
        /// </summary>
        private readonly IDictionary<int, Agent> _agentsById = new Dictionary<int, Agent>();

        private readonly IList<Tuple<Agent, DisappearingReason>> _agentsToDisappear = new List<Tuple<Agent, DisappearingReason>>();
        private readonly IList<Tuple<Agent, ReappearingReason>> _agentsToReappear = new List<Tuple<Agent, ReappearingReason>>();
        public IReactiveCollection<Agent> AgentsOnJourney { get; } = new ReactiveCollection<Agent>();
        public IReactiveCollection<Agent> InsaneAgents { get; } = new ReactiveCollection<Agent>();

        private readonly IList<Agent> _agentsToSendOnJourney = new List<Agent>();
        private readonly IList<Agent> _agentsToToReturnFromJourney = new List<Agent>();
        /// <summary>
        /// Ids whose disappear event has fired. An id is removed only when the agent's reappearance
        /// is committed.
        /// </summary>
        private readonly ISet<int> _agentIdsToDisappear = new HashSet<int>();
        private readonly IList<Agent> _agentsToAdd = new List<Agent>();
        private readonly IList<Agent> _agentsToBecomeInsane = new List<Agent>();

        /// <summary>
        /// Lists are created lazily, one per position, and are kept even after they become empty.
        /// </summary>
        private readonly IDictionary<Position, IList<Agent>> _agentsByPosition = new Dictionary<Position, IList<Agent>>();

        [Inject]
        public AgentService(
            IAgentRepository agentRepository,
            IAgentFactory agentFactory
        )
        {
            _agentRepository = agentRepository;
            _agentFactory = agentFactory;
        }

        /// <summary>
        /// Each subscription sends an agent event to the matching Mark method, which only queues
        /// it. The source collection decides which agents are watched; for example, reappearance is
        /// observed only for agents in DisappearedAgents.
        /// </summary>
        public void Initialize()
        {
            AliveAgents
                .Observe(agent => agent.OnDisappearedAsObservable())
                .Subscribe(MarkForDisappearing)
                .AddToScene()
            ;
            DisappearedAgents
                .Observe(agent => agent.OnReappearedAsObservable())
                .Subscribe(MarkForReappearing)
                .AddToScene()
            ;
            ActiveAgents
                .Observe(agent => agent.OnSentOnJourneyAsObservable())
                .Subscribe(MarkForSendingOnJourney)
                .AddToScene()
            ;
            // The insanity event does not carry the agent, so Select maps it to the agent before
            // it is queued.
            ActiveAgents
                .Observe(agent => agent.Insanity.OnMadeInsaneAsObservable().Select(_ => agent))
                .Subscribe(MarkForInsane)
                .AddToScene()
            ;
            AgentsOnJourney
                .Observe(agent => agent.OnReturnedFromJourneyAsObservable())
                .Subscribe(MarkForReturningFromJourney)
                .AddToScene()
            ;
        }

        private readonly IAgentRepository _agentRepository;
        private readonly IAgentFactory _agentFactory;
        private Agent _selectedAgent;

        public Agent SpawnAgent(Position position, QuadrantId quadrantId = QuadrantId.Center)
        {
            // Post-increments the repository counter. With NextId at 7, the agent gets id 7 and
            // the counter becomes 8.
            var agent = _agentFactory.NewAgent(_agentRepository.NextId++, position, quadrantId);
            SpawnAgent(agent);
            return agent;
        }

        public void SpawnAgent(Agent agent)
        {
            // The agent is not in any collection, and FindById cannot see it, until the next
            // Commit.
            _agentsToAdd.Add(agent);
        }

        /// <summary>
        /// Registers the agent immediately, without Commit. It skips the alive set, the position
        /// index and the spawn event.
        /// </summary>
        public void AddDisappearedAgent(Agent agent)
        {
            DisappearedAgents.Add(agent);
            _agentsById[agent.Id] = agent;
        }

        public void LetAgentWithNegativeNeedsDisappear(DisappearingReason reason)
        {
            // Disappear raises the agent's event, and the agent only moves to DisappearedAgents at
            // the next Commit. The ?. skips the call when TakeRandomOne yields null, for example
            // when no active agent has a negative average need.
            ActiveAgents
                .Where(agent => agent.Needs.Average < 0f)
                .TakeRandomOne()
                ?.Disappear(reason);
        }
        
        public void LetRandomAgentDisappear(DisappearingReason reason)
        {
            ActiveAgents
                .TakeRandomOne()
                ?.Disappear(reason);
        }

        /// <summary>
        /// Active agents are visited through a snapshot, so the action may change ActiveAgents.
        /// Insane agents are read directly from InsaneAgents by index.
        /// </summary>
        public void ForEach(Action<Agent> action, bool includeInsane)
        {
            var activeAgentsSnapshot = ActiveAgentsSnapshot;
            for (int i = 0; i < activeAgentsSnapshot.Count; i++)
            {
                action(activeAgentsSnapshot[i]);
            }
            
            if (includeInsane)
            {
                for (int i = 0; i < InsaneAgents.Count; i++)
                {
                    action(InsaneAgents[i]);
                }
            }
        }

        public Optional<Agent> FindById(int id)
        {
            return _agentsById.TryGetValue(id, out var agent)
                ? (Optional<Agent>) agent
                : Optional.Empty<Agent>()
            ;
        }

        /// <summary>
        /// A disappeared agent stays in _agentsById. The pending-id set is what makes this false as
        /// soon as its disappear event has fired, even before Commit.
        /// </summary>
        public bool Exists(int id) => _agentsById.ContainsKey(id) && ! _agentIdsToDisappear.Contains(id);

        public IEnumerable<Agent> FindAllByPosition(Position position)
        {
            InitializeAgentsByPosition(position);
            // Index lists keep agents in arrival order, so they are sorted by id here. OrderBy is
            // deferred, so the list is read when the result is enumerated.
            return _agentsByPosition[position].OrderBy(agent => agent.Id);
        }

        /// <summary>
        /// Adds the agent at its current position and subscribes to its move and disappear events
        /// so the index follows it. It runs on spawn and again on every reappearance.
        /// </summary>
        private void InitializeAgentsByPosition(Agent agent)
        {
            AddToAgentsByPosition(agent, agent.CurrentPosition);
            
            agent.OnMoved += movement =>
            {
                RemoveToAgentsByPosition(agent, movement.From);
                AddToAgentsByPosition(agent, movement.To);
            };

            agent
                .OnDisappearedAsObservable()
                .Subscribe(tuple => RemoveToAgentsByPosition(tuple.Item1, tuple.Item1.CurrentPosition))
                .AddToScene()
            ;
        }

        private void AddToAgentsByPosition(Agent agent, Position position)
        {
            InitializeAgentsByPosition(position);
            // The Contains check keeps an agent from appearing twice in the list for one position.
            if (! _agentsByPosition[position].Contains(agent))
            {
                _agentsByPosition[position].Add(agent);
            }
        }

        private void RemoveToAgentsByPosition(Agent agent, Position position)
        {
            // Indexes the dictionary directly, so a list must already exist for that position.
            _agentsByPosition[position].Remove(agent);
        }

        private void InitializeAgentsByPosition(Position position)
        {
            if (! _agentsByPosition.ContainsKey(position))
            {
                _agentsByPosition[position] = new List<Agent>();
            }
        }

        /// <summary>
        /// Steps run in this order, and each one empties its own queue. An entry queued after its
        /// step has already run in this call waits for the next Commit.
        /// </summary>
        public void Commit()
        {
            AddAgents();
            LetAgentsDisappear();
            LetAgentsReappear();
            SendAgentsOnJourney();
            LetAgentsReturnFromJourney();
            LetAgentsBecomeInsane();
        }

        public int AgentsInQuadrant(QuadrantId quadrantId) =>
            ActiveAgentsSnapshot.Count(agent => agent.QuadrantId == quadrantId)
        ;
        
        private void AddAgents()
        {
            if (_agentsToAdd.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                foreach (var agent in _agentsToAdd)
                {
                    // Dictionary.Add throws on a duplicate id. This happens, for example, if the
                    // same agent is spawned twice before a Commit or was already registered by
                    // AddDisappearedAgent.
                    _agentsById.Add(agent.Id, agent);
                    HandleAgentCollectionRegistering(agent);
                    AliveAgents.Add(agent);
                    InitializeAgentsByPosition(agent);
                    OnAgentSpawned?.Invoke(agent);
                }
                _agentsToAdd.Clear();
            }
        }

        /// <summary>
        /// Places each agent in exactly one of three collections. Being on a journey takes
        /// precedence, so an insane agent on a journey goes to AgentsOnJourney.
        /// </summary>
        private void HandleAgentCollectionRegistering(Agent agent)
        {
            if (agent.IsOnJourney)
            {
                AgentsOnJourney.Add(agent);
            }
            else
            {
                if (agent.Insanity.IsInsane)
                {
                    InsaneAgents.Add(agent);
                }
                else
                {
                    ActiveAgents.Add(agent);
                }
            }
        }
        
        private void MarkForDisappearing(Tuple<Agent, DisappearingReason> tuple)
        {
            _agentsToDisappear.Add(tuple);
            // Recording the id lets Exists report false before Commit moves the agent.
            _agentIdsToDisappear.Add(tuple.Item1.Id);
        }
        
        private void MarkForReappearing(Tuple<Agent, ReappearingReason> tuple)
        {
            _agentsToReappear.Add(tuple);
        }
        
        private void MarkForSendingOnJourney(Agent agent)
        {
            _agentsToSendOnJourney.Add(agent);
        }
        
        private void MarkForReturningFromJourney(Agent agent)
        {
            _agentsToToReturnFromJourney.Add(agent);
        }
        
        private void MarkForInsane(Agent agent)
        {
            _agentsToBecomeInsane.Add(agent);
        }
        
        private void LetAgentsDisappear()
        {
            if (_agentsToDisappear.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                // Removes the agent from the active, alive and journey collections. Removing from
                // a collection that does not hold the agent leaves it unchanged, so one loop
                // covers agents in any of these states.
                foreach ((var agent, var reason) in _agentsToDisappear)
                {
                    DisappearedAgents.Add(agent);
                    ActiveAgents.Remove(agent);
                    AliveAgents.Remove(agent);
                    AgentsOnJourney.Remove(agent);
                    OnAgentDisappeared?.Invoke(agent, reason);
                }
                _agentsToDisappear.Clear();
            }
        }
        
        private void LetAgentsReappear()
        {
            if (_agentsToReappear.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                foreach ((var agent, var reason) in _agentsToReappear)
                {
                    DisappearedAgents.Remove(agent);
                    _agentIdsToDisappear.Remove(agent.Id);
                    ActiveAgents.Add(agent);
                    AliveAgents.Add(agent);
                    // Adds the agent back to the position index at its current position and
                    // subscribes to its move and disappear events again.
                    InitializeAgentsByPosition(agent);
                    OnAgentReappeared?.Invoke(agent, reason);
                }
                _agentsToReappear.Clear();
            }
        }
        
        private void SendAgentsOnJourney()
        {
            if (_agentsToSendOnJourney.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                foreach (var agent in _agentsToSendOnJourney)
                {
                    // The agent leaves ActiveAgents but stays in AliveAgents, so it can still be
                    // marked for disappearing. LetAgentsDisappear then removes it from
                    // AgentsOnJourney.
                    AgentsOnJourney.Add(agent);
                    ActiveAgents.Remove(agent);
                }
                _agentsToSendOnJourney.Clear();
            }
        }
        
        private void LetAgentsReturnFromJourney()
        {
            if (_agentsToToReturnFromJourney.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                foreach (var agent in _agentsToToReturnFromJourney)
                {
                    AgentsOnJourney.Remove(agent);
                    // Counts the leading agents whose id is less than or equal to the returning
                    // one, so the insert keeps ids ascending. With active ids 2, 5, 9 and a
                    // returning id 6, TakeWhile passes 2 and 5, giving index 2, and the list
                    // becomes 2, 5, 6, 9.
                    int indexOfInsertion = ActiveAgents.TakeWhile(a => a.Id <= agent.Id).Count(); 
                    ActiveAgents.Insert(indexOfInsertion, agent);
                }
                _agentsToToReturnFromJourney.Clear();
            }
        }
        
        private void LetAgentsBecomeInsane()
        {
            if (_agentsToBecomeInsane.Count == 0)
            {
                return;
            }
            
            lock (ActiveAgents)
            {
                foreach (var agent in _agentsToBecomeInsane)
                {
                    // Moves the agent from ActiveAgents to InsaneAgents; it stays in AliveAgents.
                    ActiveAgents.Remove(agent);
                    InsaneAgents.Add(agent);
                    OnAgentBecameInsane?.Invoke(agent);
                }
                _agentsToBecomeInsane.Clear();
            }
        }
    }
}
