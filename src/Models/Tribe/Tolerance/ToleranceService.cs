/*
 * Creates the tribe's Tolerance from the modifiers, the starting tolerance and the base influence
 * costs for changing it. It then feeds in streams for its own changes, the cost-multiplier and
 * agent-loss modifications, the center account, agent counts and agents on journeys. The combined
 * subscription is tied to the scene, and the current modifications are applied last. Save stores
 * the value, and Load restores it only when an entry exists.
 */
using System;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Tolerance
{
    public class ToleranceService : IToleranceService, IInitializable, IPersistenceService
    {
        private readonly IToleranceRepository _repository;

        private readonly IResourceStorage _centerAccount;
        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;
        private readonly IAgentService _agentService;
        
        private Tolerance _tolerance;
        
        [Inject]
        public ToleranceService(IToleranceRepository repository, IResourceAccountService resourceAccountService, Balancing balancing, Modifiers modifiers, IAgentService agentService)
        {
            _repository = repository;

            // The center storage is read once here and reused for the cost stream.
            _centerAccount = resourceAccountService.Center;
            _balancing = balancing;
            _modifiers = modifiers;
            _agentService = agentService;
        }

        public ITolerance Tolerance => _tolerance;

        public void Save()
        {
            _repository.Save(_tolerance.ToDto());
        }

        public void Load()
        {
            // IfPresent makes Load do nothing when no tolerance was saved, which leaves the
            // starting value from Initialize in place.
            _repository.FindOne().IfPresent(dto => _tolerance.Initialize(dto.Value));
        }

        public void Initialize()
        {
            _tolerance = new Tolerance(_modifiers, _balancing.Tolerance.ToleranceToStartWith,
                _balancing.Tolerance.ToleranceChangeInfluenceBaseCosts);

            var onToleranceChangedObservable = _tolerance.OnChangedAsObservable();
            var toleranceCostMultiplierModificationChanged = _modifiers.Tolerance.ChangeCostsMultiplierModifications.OnChangedAsObservable();
            var changeCostsByResourceStorageChanged = _centerAccount.OnChangedAsObservable();
            var toleranceCostAgentLossModificationChanged = _modifiers.Tolerance.ChangeCostsAgentLossModifications.OnChangedAsObservable();
            // Each update pairs the new alive-agent count with a fresh count of agents safe to
            // disappear. StartWith seeds the stream with the current pair, so consumers have
            // values before any agent changes.
            var agentCountChanged = _agentService.OnAgentCountChangedAsObservable()
                .Select(agentCount =>
                    Tuple.Create(agentCount, _agentService.SafeAgentsToDisappear.Count())).StartWith(
                    Tuple.Create(_agentService.AliveAgents.Count, _agentService.SafeAgentsToDisappear.Count()));

            // The count is reduced to a bare signal. With skipInitialValue false and StartWith, it
            // emits as soon as it is subscribed, so nothing waits for the first journey change.
            var agentCountOnJourneyChanged =
                _agentService.AgentsOnJourney.ObserveCountChanged(skipInitialValue: false).AsUnitObservable()
                    .StartWith(Unit.Default);

            _tolerance.InitializeDependencies(onToleranceChangedObservable, toleranceCostMultiplierModificationChanged,
                    changeCostsByResourceStorageChanged, toleranceCostAgentLossModificationChanged,
                    agentCountChanged, agentCountOnJourneyChanged)
                .AddToScene();

            // Runs after the dependency streams are wired, so applying the modifications happens
            // with every input connected.
            _tolerance.ApplyModification();
        }
    }
}
