/*
 * Keeps one history-tracking resource storage per map quadrant and saves or loads them through the
 * account repository. The Center storage is created in the constructor, and Initialize adds a
 * storage for each other quadrant in the map shape. Save clears the repository and writes one DTO
 * per storage. Load writes the saved amounts and histories into storages that must already exist:
 * an id with no storage makes the dictionary indexer throw KeyNotFoundException, so Initialize has
 * to run before Load for any non-center quadrant.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public class ResourceAccountService : IResourceAccountService, IInitializable, IPersistenceService
    {
        private readonly IResourceAccountRepository _repository;
        private readonly IMapShapeService _mapShapeService;
        private readonly IDictionary<QuadrantId, IHistoryResourceStorage> _storages = new Dictionary<QuadrantId, IHistoryResourceStorage>();
        private readonly ITickService _tickService;

        [Inject]
        public ResourceAccountService(IResourceAccountRepository repository, IMapShapeService mapShapeService, ITickService tickService)
        {
            _repository = repository;
            _mapShapeService = mapShapeService;
            _tickService = tickService;
            // Created here so Center is available before Initialize runs; Initialize skips
            // existing keys, so this storage is never replaced.
            _storages[QuadrantId.Center] = CreateStorage();
        }

        public void Initialize()
        {
            foreach (var quadrantId in _mapShapeService.Shape.Quadrants)
            {
                if (!_storages.ContainsKey(quadrantId))
                {
                    _storages[quadrantId] = CreateStorage();
                }
            }
        }

        private IHistoryResourceStorage CreateStorage()
        {
            // Each account wraps a fresh ResourceStorage with the default capacity and no type
            // restriction, plus the tick source from the tick service.
            return new HistoryResourceStorage(new ResourceStorage(), _tickService.Tick);
        }

        public IHistoryResourceStorage Center => _storages[QuadrantId.Center];
        public IEnumerable<IHistoryResourceStorage> Accounts => _storages.Values;
        /// <summary>
        /// Throws KeyNotFoundException for a quadrant that has no storage.
        /// </summary>
        public IHistoryResourceStorage GetAccount(QuadrantId quadrantId) => _storages[quadrantId];

        public void Save()
        {
            // Clearing first makes the repository hold exactly the current accounts, so stale
            // entries from an earlier save do not remain.
            _repository.RemoveAll();
            _storages.ForEach(pair => _repository.Save(new ResourceAccountDto(pair.Key, pair.Value.ToDto())));
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                foreach (var record in dto.ResourceStorage.Data)
                {
                    // Initialize sets the amount rather than adding to it, so loading twice does
                    // not double the amounts.
                    _storages[dto.Id].Initialize(record.Type, record.Amount);
                    _storages[dto.Id].InitializeHistory(record.Type, record.History);
                }
            });
        }
    }
}
