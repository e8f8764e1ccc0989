/*
 * Spawns, tracks and removes locust hives, each occupying several tiles whose LocustHive slot
 * points back to the hive. Spawning picks a random tile inside a distance ring around the quadrant
 * centre whose occupied positions all allow a hive. It then registers the hive, links its tiles
 * and subscribes to its destruction. Removal, whether requested here or triggered by the hive
 * being destroyed elsewhere, unlinks the tiles and raises OnAnyHiveDestroyed. Save rewrites the
 * repository from the live hives, and Load rebuilds hives from it through the same registration
 * path.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Disasters.Locust;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using Zenject;
using System;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Locust.Hives {

    public class LocustHiveService : ILocustHiveService, IPersistenceService, IDisposable {

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(LocustHiveService));

        private readonly IList<ILocustHive>       _hives      = new List<ILocustHive>();
        private readonly CompositeDisposable      _hiveDisposables = new();
        private readonly ITileService             _tileService;
        private readonly IMapShapeService         _mapShapeService;
        private readonly LocustBalancing          _balancing;
        private readonly ILocustHiveRepository    _repository;

        [Inject]
        public LocustHiveService(
            ITileService            tileService,
            IMapShapeService        mapShapeService,
            Balancing               balancing,
            ILocustHiveRepository   repository
        ) {
            _tileService     = tileService;
            _mapShapeService = mapShapeService;
            _balancing       = balancing.Disasters.Locust;
            _repository      = repository;
        }

        public void ClearAllHives() {
            // Iterates over a copy because RemoveHive removes entries from _hives.
            foreach (var hive in _hives.ToList()) {
                RemoveHive(hive, LocustHiveDestroyReason.Removed);
            }
        }

        public void SpawnHives(int amount, QuadrantId quadrantId) {
            var stopwatch = Stopwatch.StartNew();
            for (var i = 0; i < amount; i++) {
                SpawnHive(quadrantId);
            }
            stopwatch.Stop();
            Logger.LogDebug($"Spawning {amount} hives took {stopwatch.ElapsedMilliseconds} ms.");
        }

        private void SpawnHive(QuadrantId quadrantId) {
            // Valid tiles are recomputed for each hive, so tiles taken by a hive that was just
            // spawned are left out of the next pick.
            var validTiles = GetValidTiles(quadrantId).ToList();
            // With no valid tile the spawn is skipped, so fewer hives than the requested amount
            // may appear.
            if (validTiles.Count == 0) {
                return;
            }
            var tile = validTiles.TakeRandomOne();
            CreateHive(tile);
        }

        private IEnumerable<ITile> GetValidTiles(QuadrantId quadrantId) {
            var minDistanceFromCenter = _balancing.GetMinDistanceForQuadrant(quadrantId);
            var maxDistanceFromCenter = _balancing.GetMaxDistanceForQuadrant(quadrantId);
            var quadrantCenterPosition = _mapShapeService.Shape.GetQuadrant(quadrantId).Center;

            var tilesInRange = _tileService.GetForQuadrant(quadrantId).Where(
                tile => {
                    var distanceFromCenter = tile.Position.DistanceTo(quadrantCenterPosition);
                    // Both bounds are inclusive; for example, a minimum of 5 and a maximum of 10
                    // accept distances 5 through 10.
                    return distanceFromCenter >= minDistanceFromCenter && distanceFromCenter <= maxDistanceFromCenter;
                }
            );

            var result = new HashSet<ITile>();
            // This buffer is reused across candidates so no array is allocated per tile.
            var occupyingPositions = new Position[3];
            foreach (var tile in tilesInRange) {
                if (result.Contains(tile)) {
                    continue;
                }

                LocustHive.GetOccupyingPositionsNonAlloc(tile.Position, occupyingPositions);
                var isValid = true;
                foreach (var occupyingPosition in occupyingPositions) {
                    // A candidate is accepted only if every position the hive would occupy passes
                    // the check.
                    if (!IsPositionValidForTile(occupyingPosition)) {
                        isValid = false;
                        break;
                    }
                }
                if (isValid) {
                    result.Add(tile);
                }
            }
            return result;
        }

        private bool IsPositionValidForTile(Position position) {
            if (!_tileService.Exists(position)) {
                return false;
            }
            var tile = _tileService.Get(position);
            // A position allows a hive only on a tile type that permits one, with no building, no
            // resources and no hive already present.
            return tile.Type.CanHaveLocustHive() && tile.Building.IsEmpty && tile.Resources.TotalResourceCount == 0 && tile.LocustHive.IsEmpty;
        }

        private void CreateHive(ITile tile) {
            // A new hive starts at full health; the post-increment hands out the current id and
            // advances the counter.
            var hive = new LocustHive(_balancing.HiveHealth, _balancing.HiveHealth, _repository.NextId++, tile.Position);
            AddHive(hive);
        }

        private void Restore(LocustHiveDto dto) {
            var hive = LocustHive.FromDto(dto);
            AddHive(hive);
        }

        private void AddHive(ILocustHive hive) {
            _hives.Add(hive);
            foreach (var position in hive.Positions) {
                var tile = _tileService.Get(position);
                // Two hives may never share a tile.
                if (tile.LocustHive.IsPresent) {
                    throw new System.InvalidOperationException($"Cannot add hive to tile {tile.Position} because there is already a hive present.");
                }
                _tileService.Get(position).LocustHive = Optional.Of(hive);
            }
            hive.OnDestroyedAsObservable()
                .Subscribe(
                    tuple => {
                        var (_, reason) = tuple;
                        // RemoveHive takes the hive out of _hives before destroying it, so this
                        // guard stops the destruction it causes from removing the hive a second
                        // time. A hive destroyed elsewhere is still in the list and gets removed
                        // here.
                        if (_hives.Contains(hive)) {
                            RemoveHive(hive, reason);
                        }
                    }
                )
                .AddTo(_hiveDisposables);
            // Load also passes through here, so listeners see restored hives as spawned.
            OnHiveSpawned?.Invoke(hive);
        }

        private void RemoveHive(ILocustHive hive, LocustHiveDestroyReason reason) {
            _hives.Remove(hive);
            // This is skipped when the removal was triggered by the hive's own destruction.
            if (!hive.IsDestroyed) {
                hive.Destroy(reason);
            }
            foreach (var position in hive.Positions) {
                var tile = _tileService.Get(position);
                // Every occupied tile must still point to a hive; otherwise the hive list and the
                // tiles have diverged.
                if (tile.LocustHive.IsEmpty) {
                    throw new System.InvalidOperationException($"Cannot remove hive from tile {tile.Position} because it does not have a hive.");
                }
                tile.LocustHive = Optional<ILocustHive>.Empty;
            }
            OnAnyHiveDestroyed?.Invoke(hive, reason);
        }

        public int HiveCount => _hives.Count;
        public IEnumerable<ILocustHive> Hives => _hives;
        public event HiveSpawnedHandler? OnHiveSpawned;
        public event AnyHiveDestroyedHandler? OnAnyHiveDestroyed;

        public void Save() {
            // Clearing first drops the DTOs of hives removed since the last save.
            _repository.RemoveAll();
            _hives.ForEach(
                hive => {
                    // The hive's center is saved as its position.
                    var dto = new LocustHiveDto(hive.Center, hive.MaxHealth, hive.Health, hive.Id);
                    _repository.Save(dto);
                }
            );
        }

        public void Load() {
            _repository.FindAll().ForEach(Restore);
        }

        public void Dispose() {
            // Disposes all destruction subscriptions made in AddHive.
            _hiveDisposables.Dispose();
        }

    }

}
