/*
 * Owns one MedicineCollection per map quadrant, each created with every medicine type when the
 * service initializes. When a spiritual upgrade tree is disabled, the matching medicine type is
 * removed from every collection. Save clears the repository and writes a DTO for each quadrant.
 * Load rebuilds collections from the DTOs the repository holds, so quadrants without a saved DTO
 * keep the collection built in Initialize.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    public class MedicineCollectionService : IMedicineCollectionService, IInitializable, IPersistenceService
    {
        private readonly IMedicineCollectionRepository _repository;
        private readonly IMapShapeService _mapShapeService;
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;

        /// <summary>
        /// Keyed by quadrant; filled by Initialize and overwritten per quadrant by Load.
        /// </summary>
        private readonly IDictionary<QuadrantId, MedicineCollection> _medicineCollections =
            new Dictionary<QuadrantId, MedicineCollection>();

        [Inject]
        public MedicineCollectionService(IMedicineCollectionRepository repository, 
            IMapShapeService mapShapeService,
            ISpiritualUpgradesService spiritualUpgradesService)
        {
            _repository = repository;
            _mapShapeService = mapShapeService;
            _spiritualUpgradesService = spiritualUpgradesService;
        }

        public void Initialize()
        {
            foreach (var quadrantId in _mapShapeService.Shape.Quadrants)
            {
                _medicineCollections[quadrantId] = new MedicineCollection(quadrantId);
            }

            _spiritualUpgradesService.OnTreeDisabledAsObservable().Subscribe(type =>
            {
                var medicineType = type.ToMedicineType();
                _medicineCollections.Values
                    .ForEach(medicineCollections =>
                    {
                        // The check is needed because Remove raises OnChanged even when nothing is
                        // removed; without it, collections that lack the type would still notify.
                        if (medicineCollections.Contains(medicineType))
                        {
                            medicineCollections.Remove(medicineType);
                        }
                    });
            }).AddToScene();
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a quadrant that neither
        /// Initialize nor Load added.
        /// </summary>
        public IMedicineCollection GetCollection(QuadrantId quadrantId) => _medicineCollections[quadrantId];

        public void Save()
        {
            // Clearing first makes the repository mirror the current collections exactly, with no
            // DTOs left from quadrants no longer present.
            _repository.RemoveAll();
            _medicineCollections.Values.ForEach(c => { _repository.Save(c.ToDto()); });
        }

        public void Load()
        {
            foreach (var dto in _repository.FindAll())
            {
                _medicineCollections[dto.Id] = new MedicineCollection(dto.Id, dto.MedicineTypes);
            }
        }
    }
}
