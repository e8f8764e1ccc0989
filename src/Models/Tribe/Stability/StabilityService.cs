/*
 * Creates the tribe's stability, connects it to the streams its change cost depends on, and saves
 * and loads its base value. Initialize builds the Stability from balancing start values, so Save
 * and Load dereference _stability and need Initialize to have run first. The cost inputs are the
 * stability itself, two stability modifier lists, the center resource account, alive agent counts
 * and the agents on journey. Finally the stability registers its own discontent and production
 * effects.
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

namespace RALVALOR.Core.Models.Tribe.Stability
{
    public class StabilityService : IStabilityService, IInitializable, IPersistenceService
    {
        private readonly IStabilityRepository _repository;

        private readonly IResourceStorage _centerAccount;
        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;
        private readonly IAgentService _agentService;

        private Stability _stability;

        [Inject]
        public StabilityService(IStabilityRepository repository, IResourceAccountService resourceAccountService,
            Balancing balancing, Modifiers modifiers, IAgentService agentService)
        {
            _repository = repository;

            _centerAccount = resourceAccountService.Center;
            _balancing = balancing;
            _modifiers = modifiers;
            _agentService = agentService;
        }

        public void Save()
        {
            // Saves only the base value through the DTO.
            _repository.Save(_stability.ToDto());
        }

        public void Load()
        {
            // When no saved record exists, the start value from balancing set in Initialize stays
            // in place.
            _repository.FindOne().IfPresent(dto => _stability.Initialize(dto.Value));
        }

        public void Initialize()
        {
            _stability = new Stability(_modifiers, _balancing.Stability.StabilityToStartWith,
                _balancing.Stability.StabilityChangeInfluenceBaseCosts);

            var onStabilityChangedObservable = _stability.OnChangedAsObservable();
            var stabilityCostMultiplierModificationChanged = _modifiers.Stability.ChangeCostsMultiplierModifications.OnChangedAsObservable();
            var changeCostsByResourceStorageChanged = _centerAccount.OnChangedAsObservable();
            var stabilityCostAgentLossModificationChanged = _modifiers.Stability.ChangeCostsAgentLossModifications.OnChangedAsObservable();
            // Pairs the alive count with the count of agents that can safely disappear, and seeds
            // the stream with current counts so costs can be computed before any agent changes.
            var agentCountChanged = _agentService.OnAgentCountChangedAsObservable()
                .Select(agentCount =>
                    Tuple.Create(agentCount, _agentService.SafeAgentsToDisappear.Count())).StartWith(
                    Tuple.Create(_agentService.AliveAgents.Count, _agentService.SafeAgentsToDisappear.Count()));

            // Only the fact of a change matters here, so counts are reduced to Unit, with an
            // initial Unit so the stream emits once before any change.
            var agentCountOnJourneyChanged =
                _agentService.AgentsOnJourney.ObserveCountChanged(skipInitialValue: false).AsUnitObservable()
                    .StartWith(Unit.Default);

            // The subscription returned by the stability is passed to AddToScene rather than kept
            // in a field.
            _stability.InitializeDependencies(onStabilityChangedObservable, stabilityCostMultiplierModificationChanged,
                    changeCostsByResourceStorageChanged, stabilityCostAgentLossModificationChanged,
                    agentCountChanged, agentCountOnJourneyChanged)
                .AddToScene();

            // Runs after the stability exists, so the registered lambdas read its live value.
            _stability.ApplyModification();
        }

        public IStability Stability => _stability;
    }
}
