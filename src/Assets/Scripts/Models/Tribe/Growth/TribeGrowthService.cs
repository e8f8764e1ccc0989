/*
 * Builds the tribe's growth value from the average tribe discontent and links it to the agent
 * population. When the value reaches its maximum and the alive agents are below capacity, the
 * value resets to its minimum and one agent spawns near the fire. When it reaches its minimum and
 * agents remain, the value jumps to its maximum and an agent with negative needs disappears. Agent
 * count, capacity and fire light are wired in only when the fire is placed. Initialize must run
 * before Save or Load, since both dereference the growth.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe.Discontent;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    public class TribeGrowthService : ITribeGrowthService, IInitializable, IPersistenceService
    {
        private readonly ITribeGrowthRepository _repository;
        private readonly IAgentService _agentService;
        private readonly ITribeDiscontentService _tribeDiscontentService;
        private readonly IBuildingService _buildingService;
        private readonly ITheFireService _theFireService;
        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;

        /// <summary>
        /// Null until Initialize creates it.
        /// </summary>
        [CanBeNull] private TribeGrowth _growth;

        [Inject]
        public TribeGrowthService(ITribeGrowthRepository repository,
            IAgentService agentService,
            ITribeDiscontentService tribeDiscontentService,
            IBuildingService buildingService,
            ITheFireService theFireService,
            Balancing balancing,
            Modifiers modifiers)
        {
            _repository = repository;
            _agentService = agentService;
            _tribeDiscontentService = tribeDiscontentService;
            _buildingService = buildingService;
            _theFireService = theFireService;
            _balancing = balancing;
            _modifiers = modifiers;
        }

        [CanBeNull] public ITribeGrowth Growth => _growth;

        public void Initialize()
        {
            _growth = new TribeGrowth(
                () => _tribeDiscontentService.Discontent.Discontent,
                _balancing.TribeGrowth,
                _modifiers.TribeGrowth
            );

            // Every fire-placed event wires the growth dependencies again; the subscriptions live
            // until the scene ends through AddToScene.
            _theFireService.OnTheFirePlacedAsObservable()
                .Subscribe(_ =>
                {
                    _growth.InitializeDependencies(
                        _agentService.OnAgentCountChangedAsObservable().StartWith(_agentService.AliveAgents.Count),
                        AgentCapacityObservable,
                        _theFireService.TheFire.Light
                    ).AddToScene();
                }).AddToScene();

            _growth.Value.OnMaximumReachedAsObservable().Subscribe(value =>
            {
                // At capacity nothing happens, so the value stays at its maximum until capacity
                // rises or agents leave.
                if (_agentService.AliveAgents.Count < AgentCapacity)
                {
                    // Resetting before spawning starts the next growth cycle from the minimum;
                    // Commit follows SpawnAgent, so the spawn is committed right away.
                    value.SetValueToMin();
                    _agentService.SpawnAgent(PositionToSpawn, QuadrantId.Center);
                    _agentService.Commit();
                }
            }).AddToScene();

            _growth.Value.OnMinimumReachedAsObservable().Subscribe(value =>
            {
                // With no alive agents the value stays at its minimum and nobody is removed.
                if (_agentService.AliveAgents.Count > 0)
                {
                    value.SetValueToMax();
                    _agentService.LetAgentWithNegativeNeedsDisappear(DisappearingReason.Discontent);
                }
            }).AddToScene();
        }

        /// <summary>
        /// Merges building count changes with unlimited-capacity modification changes into one
        /// trigger, recomputes AgentCapacity on each, and starts with the current capacity.
        /// </summary>
        private IObservable<int> AgentCapacityObservable => Observable
            .Merge(
                _buildingService.OnBuildingCountChanged().Select(_ => Unit.Default),
                _modifiers.TribeGrowth.UnlimitedTribeCapacityModifications.OnChangedAsObservable()
            )
            .Select(_ => AgentCapacity)
            .StartWith(AgentCapacity);

        /// <summary>
        /// Sums bed capacity over all tents: tents with 3 and 4 beds give 7. With unlimited
        /// capacity it returns int.MaxValue, so the check in the maximum handler cannot block a
        /// spawn.
        /// </summary>
        public int AgentCapacity => _modifiers.TribeGrowth.UnlimitedTribeCapacity
            ? int.MaxValue
            : _buildingService.GetBuildingsOfType<Tent>().Sum(tent => tent.Beds.Capacity);

        /// <summary>
        /// Picks a random position at distance 2 from the fire's center.
        /// </summary>
        private Position PositionToSpawn => _theFireService.TheFire.Center.AtDistance(2).TakeRandomOne();

        public void Save()
        {
            _repository.Save(_growth.ToDto());
        }

        public void Load()
        {
            // Load overwrites only the growth's current value, taking the float from the stored
            // DTO.
            _growth.Value.Value = _repository.FindOne().Value.Value;
        }
    }
}
