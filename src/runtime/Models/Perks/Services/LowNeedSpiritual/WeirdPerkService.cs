/*
 * Grants the BeingWeird perk, after a random delay, to agents that hold LowSpiritualWeird.
 * Initialize subscribes to the perk service's added and removed streams to keep the set of weird
 * agents and the set acting weird current, and seeds the second set from existing BeingWeird
 * holders. At the end of each day, each eligible weird agent that passes a probability roll is
 * scheduled for a later round. Every tick, agents scheduled for the current round are checked
 * again and given the perk. Save and Load persist only the round-to-agents schedule.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using Zenject;
using static RALVALOR.Core.Util.LinqExtensions;

namespace RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual
{
    public class WeirdPerkService : IInitializable, RALVALOR.Core.Time.ITickable, IPersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(WeirdPerkService));
        
        private readonly IPerkService _perkService;
        private readonly Balancings.Balancing _balancing;
        private readonly IScheduledActingWeirdRepository _repository;
        private readonly IAgentService _agentService;
        /// <summary>
        /// Ids of agents currently holding LowSpiritualWeird, kept current by the subscriptions in
        /// Initialize.
        /// </summary>
        private readonly ISet<int> _weirdAgents = new HashSet<int>();
        /// <summary>
        /// Ids of agents holding BeingWeird; added on grant and at startup, removed when that perk
        /// is removed.
        /// </summary>
        private readonly ISet<int> _agentsActingWeird = new HashSet<int>();
        /// <summary>
        /// Maps a scheduled round to the agent ids that should start acting weird then; a round's
        /// entry is dropped once that round is handled.
        /// </summary>
        private readonly IDictionary<int, ISet<int>> _agentsToStartActingWeird = new Dictionary<int, ISet<int>>();

        [Inject]
        public WeirdPerkService(IPerkService perkService, Balancings.Balancing balancing, 
            IScheduledActingWeirdRepository repository, IAgentService agentService)
        {
            _perkService = perkService;
            _balancing = balancing;
            _repository = repository;
            _agentService = agentService;
        }

        public void Initialize()
        {
            // Only LowSpiritualWeird additions matter here; BeingWeird grants are tracked by this
            // service itself.
            _perkService.OnAgentPerkAddedAsObservable()
                .Where(tuple => tuple.Item2 == PerkType.LowSpiritualWeird)
                .Subscribe(tuple => { _weirdAgents.Add(tuple.Item1); })
                .AddToScene();

            _perkService.OnAgentPerkRemovedAsObservable()
                .Where(tuple => tuple.Item2 is PerkType.LowSpiritualWeird or PerkType.BeingWeird)
                .Subscribe(tuple =>
                {
                    if (tuple.Item2 == PerkType.LowSpiritualWeird)
                    {
                        _weirdAgents.Remove(tuple.Item1);
                    }
                    else
                    {
                        _agentsActingWeird.Remove(tuple.Item1);
                    }
                })
                .AddToScene();
            
            // Picks up agents that already hold BeingWeird when the service starts.
            _perkService.FindAllAgentsWithPerk(PerkType.BeingWeird)
                .ForEach(agentBeingWeird =>
                {
                    _agentsActingWeird.Add(agentBeingWeird);
                });
        }

        public void Tick(Tick tick)
        {
            // Due schedules are handled before new ones are made, so an end-of-day schedule is
            // first eligible on a later tick.
            HandleAgentsToStartActingWeird(tick.Round);
            if (tick.IsEndOfDay)
            {
                UpdateNewAgentsToStartActingWeird(tick.Round);
            }
        }

        private void HandleAgentsToStartActingWeird(int round)
        {
            // Eligibility is checked again because the agent may be gone or busy by now;
            // ineligible agents are dropped, not rescheduled.
            if (_agentsToStartActingWeird.TryGetValue(round, out var agentsToStartActingWeirdAtThisRound))
            {
                foreach (var agentId in agentsToStartActingWeirdAtThisRound)
                {
                    if (AgentIsEligibleForWeirdPerk(agentId))
                    {
                        MakeAgentActWeird(agentId);
                    }
                }
                _agentsToStartActingWeird.Remove(round);
            }
        }

        private void MakeAgentActWeird(int agentId)
        {
            _perkService.Add(PerkType.BeingWeird, agentId);
            _agentsActingWeird.Add(agentId);
            Logger.LogDebug($"Agent {agentId} is now acting weird");
        }

        private void UpdateNewAgentsToStartActingWeird(int round)
        {
            // E.g. round 100, minimum 5 and range 10 give bounds 105 and 115, passed to
            // Random.Range below.
            var minTurnToStartActingWeird = round + _balancing.Needs.BeingWeird.MinTimeToStartActingWeird;
            var maxTurnToStartActingWeird = minTurnToStartActingWeird + _balancing.Needs.BeingWeird.MaxRangeTimeToStartActingWeird;
            var probability = _balancing.Needs.BeingWeird.ApplicationProbability;
            
            foreach (var weirdAgent in _weirdAgents)
            {
                // Agents that are ineligible or fail the roll are skipped today and rolled again
                // at the next end of day.
                if (!AgentIsEligibleForWeirdPerk(weirdAgent) || !probability.Evaluate())
                {
                    continue;
                }

                var startingRound = Random.Range(minTurnToStartActingWeird, maxTurnToStartActingWeird);

                // A round's set is created the first time an agent is scheduled for it.
                if (!_agentsToStartActingWeird.ContainsKey(startingRound))
                {
                    _agentsToStartActingWeird.Add(startingRound, new HashSet<int>());
                }
                
                _agentsToStartActingWeird[startingRound].Add(weirdAgent);
                Logger.LogDebug($"Agent {weirdAgent} scheduled to start acting weird at {startingRound}");
            }
        }

        /// <summary>
        /// Eligible only if the agent exists, its current behaviour can be interrupted by
        /// BeingWeird and its current step does not exclude it.
        /// </summary>
        private bool AgentIsEligibleForWeirdPerk(int agentId)
        {
            var optionalAgent = _agentService.FindById(agentId);

            if (optionalAgent.IsEmpty)
            {
                return false;
            }

            var agent = optionalAgent.Value;
            return
                !agent.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.BeingWeird) &&
                !agent.CurrentBehaviourStep.ExcludesFromWeirdBehaviourApplication();
        }

        public void Save()
        {
            // The repository is cleared first so rounds that were already handled do not come back
            // on load.
            _repository.RemoveAll();
            _agentsToStartActingWeird.ForEach(entry =>
            {
                var (scheduledRound, agentsWeird) = entry;
                // One DTO per scheduled round, holding that round's agent ids.
                var dto = new ScheduledActingWeirdDto(scheduledRound, agentsWeird.ToList());
                _repository.Save(dto);
            });
        }

        public void Load()
        {
            _repository.FindAll()
                .ForEach(dto =>
                {
                    var scheduledRound = dto.Id;
                    var agentsToStartActingWeird = dto.AgentsToStartActingWeird;
                    // Dictionary.Add throws on a round that is already present, so Load expects an
                    // empty schedule.
                    _agentsToStartActingWeird.Add(scheduledRound, new HashSet<int>(agentsToStartActingWeird));
                });
        }
    }
}
