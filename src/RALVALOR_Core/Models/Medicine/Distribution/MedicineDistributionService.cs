/*
 * Keeps a green, a yellow and a red medicine distribution for each quadrant of the map and saves
 * and restores them through the repository. Initialize builds fresh distributions for every
 * quadrant of the map shape, while Load strips the definitions' modification entries, clears the
 * flat list and rebuilds distributions from stored DTOs. Both Create overloads wire a distribution
 * to its quadrant's resource account through delegates, add it to Distributions and call
 * ApplyModification. Save wipes the repository, then writes one DTO per quadrant.
 */
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public class MedicineDistributionService : IMedicineDistributionService, IInitializable, IPersistenceService
    {
        private readonly IMedicineEffectRepository _repository;

        private readonly Balancing _balancing;

        private readonly Modifiers _modifiers;

        private readonly IMapShapeService _mapShapeService;

        private readonly MedicineEffectDefinitions _definitions;

        private readonly IAgentService _agentService;

        private readonly ISpiritualUpgradesService _spiritualUpgradesService;

        private readonly IResourceAccountService _resourceAccountService;

        /// <summary>
        /// Keyed by quadrant id; Initialize fills it from the map shape and Load overwrites the
        /// entries whose ids appear in stored DTOs. GetDistributions indexes it directly, so an id
        /// with no entry throws KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<QuadrantId, MedicineDistributions> _effectsPerQuadrant =
            new Dictionary<QuadrantId, MedicineDistributions>();

        /// <summary>
        /// Flat list of every distribution either Create overload has built; Load clears it before
        /// rebuilding, Initialize only appends.
        /// </summary>
        public IList<IMedicineDistribution> Distributions { get; } = new List<IMedicineDistribution>();

        [Inject]
        public MedicineDistributionService(IMedicineEffectRepository repository,
            Balancing balancing,
            Modifiers modifiers,
            IMapShapeService mapShapeService,
            MedicineEffectDefinitions definitions,
            IAgentService agentService,
            ISpiritualUpgradesService spiritualUpgradesService,
            IResourceAccountService resourceAccountService)
        {
            _repository = repository;
            _balancing = balancing;
            _modifiers = modifiers;
            _mapShapeService = mapShapeService;
            _definitions = definitions;
            _agentService = agentService;
            _spiritualUpgradesService = spiritualUpgradesService;
            _resourceAccountService = resourceAccountService;
        }

        public void Initialize()
        {
            foreach (var quadrantId in _mapShapeService.Shape.Quadrants)
            {
                InitializeQuadrant(quadrantId);
            }
        }

        private void InitializeQuadrant(QuadrantId quadrantId)
        {
            var greenDistribution = Create(MedicineType.Green, _definitions.Green, quadrantId);
            var yellowDistribution = Create(MedicineType.Yellow, _definitions.Yellow, quadrantId);
            var redDistribution = Create(MedicineType.Red, _definitions.Red, quadrantId);

            _effectsPerQuadrant[quadrantId] =
                new MedicineDistributions(quadrantId, greenDistribution, yellowDistribution, redDistribution);
        }

        public IMedicineDistribution GetDistribution(QuadrantId quadrantId, MedicineConsumptionType type)
        {
            // Picks the quadrant's three-way group first, then lets that group choose the
            // distribution for the consumption type.
            return GetDistributions(quadrantId).GetDistribution(type);
        }

        public IMedicineDistributions GetDistributions(QuadrantId quadrantId)
        {
            return _effectsPerQuadrant[quadrantId];
        }

        public void Save()
        {
            // Emptying the repository first means only quadrants currently held in the dictionary
            // remain stored after the loop.
            _repository.RemoveAll();
            _effectsPerQuadrant.Values.ForEach(effects => { _repository.Save(effects.ToDto()); });
        }

        public void Load()
        {
            // For each of the three definitions, every modification collection it returns for the
            // shared Modifiers has the entry for the definition's type removed, before each
            // rebuilt distribution calls ApplyModification in Create.
            foreach (var definition in new IMedicineConsumptionEffectDefinition[] { _definitions.Green, _definitions.Yellow, _definitions.Red })
            {
                definition.GetModifications(_modifiers).ForEach(modifications => modifications.Remove(definition.Type));
            }
            // Drops previously created distributions so the list ends up holding only those
            // rebuilt from the repository.
            Distributions.Clear();

            foreach (var medicineEffectsDto in _repository.FindAll())
            {
                var greenDistribution = Create(MedicineType.Green, _definitions.Green,
                    medicineEffectsDto.Green,
                    medicineEffectsDto.Id);

                var yellowDistribution = Create(MedicineType.Yellow, _definitions.Yellow,
                    medicineEffectsDto.Yellow,
                    medicineEffectsDto.Id);

                var redDistribution = Create(MedicineType.Red, _definitions.Red,
                    medicineEffectsDto.Red,
                    medicineEffectsDto.Id);

                // Assigning through the indexer replaces an existing entry instead of throwing, so
                // with two DTOs for the same id the later one wins.
                _effectsPerQuadrant[medicineEffectsDto.Id] =
                    new MedicineDistributions(medicineEffectsDto.Id, greenDistribution, yellowDistribution,
                        redDistribution);
            }
        }

        /// <summary>
        /// Restores a saved distribution: the ratio, storage, consumed amounts and consumption
        /// duration come from the DTO, while intervals come from balancing.
        /// </summary>
        private IMedicineDistribution Create(
            MedicineType medicineType,
            IMedicineConsumptionEffectDefinition definition,
            MedicineDistributionDto dto,
            QuadrantId quadrantId)
        {
            var balancing = _balancing.MedicineDistribution;

            // The account is fetched once and captured with the resource type, so the amount,
            // produce and remove delegates always act on this quadrant's stock of the medicine's
            // resource. Active agents and enabled tree types are instead read through lambdas on
            // every call, so the distribution sees their current values.
            var resourceAccount = _resourceAccountService.GetAccount(quadrantId);
            var resourceType = medicineType.ToResourceType();

            var distribution = new MedicineDistribution(
                _modifiers,
                definition,
                balancing.ConsumptionIntervalInTicks,
                balancing.FirstConsumptionOffsetInTicks,
                () => _agentService.ActiveAgents,
                quadrantId,
                () => _spiritualUpgradesService.EnabledTreeTypes,
                () => resourceAccount.Amount(resourceType),
                amount => resourceAccount.Produce(resourceType, amount),
                amount => resourceAccount.Remove(resourceType, amount),
                dto.StorageForRitualRatio,
                dto.StorageForConsumption,
                dto.ConsumedAmountInCurrentPeriod,
                dto.ConsumedAmountPerAgentInCurrentPeriod,
                dto.ConsumedAmountTotal,
                dto.ConsumptionDurationInTicks);

            // Registered in the list before its modification is applied; the same order is kept in
            // the other overload.
            Distributions.Add(distribution);
            distribution.ApplyModification();
            return distribution;
        }

        /// <summary>
        /// Builds a fresh distribution with the same wiring as the restoring overload but no saved
        /// state, leaving those values to the constructor.
        /// </summary>
        private IMedicineDistribution Create(
            MedicineType medicineType,
            IMedicineConsumptionEffectDefinition definition,
            QuadrantId quadrantId)
        {
            var balancing = _balancing.MedicineDistribution;

            var resourceAccount = _resourceAccountService.GetAccount(quadrantId);
            var resourceType = medicineType.ToResourceType();

            var distribution = new MedicineDistribution(
                _modifiers,
                definition,
                balancing.ConsumptionIntervalInTicks,
                balancing.FirstConsumptionOffsetInTicks,
                () => _agentService.ActiveAgents,
                quadrantId,
                () => _spiritualUpgradesService.EnabledTreeTypes,
                () => resourceAccount.Amount(resourceType),
                amount => resourceAccount.Produce(resourceType, amount),
                amount => resourceAccount.Remove(resourceType, amount));

            Distributions.Add(distribution);
            distribution.ApplyModification();
            return distribution;
        }
    }
}
