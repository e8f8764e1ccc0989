/*
 * Keeps every placed tile and indexes it by position, by quadrant and, built on demand, by
 * concrete runtime type. It also counts hidden tiles per quadrant. Tiles enter only through
 * PlaceTile, which creates each one with the factory, links it both ways with neighbours already
 * placed, and keeps the hidden count in step with exploration changes. Load sends saved DTOs
 * through that same path and then raises OnAllTilesPlaced. Buildings and animals are attached to
 * the tiles under them and follow their events. Move turns a step into a tick cost, and Tick
 * clears the per-tick explore radius cache before ticking tiles with growing resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Tiles
{
    public class TileService : ITileService, IInitializable, IPersistenceService
    {
        /// <summary>
        /// Built lazily by InitializeTileTypeCache and reset to null by every PlaceTile, so a query
        /// after placing more tiles rebuilds it.
        /// </summary>
        private IDictionary<Type, object> _tileTypesTiles;
        private readonly ITileRepository _tileRepository;
        private readonly ITileFactory _tileFactory;
        private readonly IMapShapeService _mapShapeService;
        public IList<ITile> Tiles { get; } = new List<ITile>();
        /// <summary>
        /// Holds only tiles whose type reports HasGrowingResources; Tick advances only these.
        /// </summary>
        public ISet<ITile> TilesWithGrowingResources { get; } = new HashSet<ITile>();
        private readonly IDictionary<Position, ITile> _tilesByPosition = new Dictionary<Position, ITile>();
        private readonly IDictionary<QuadrantId, IList<ITile>> _tilesByQuadrantId = new Dictionary<QuadrantId, IList<ITile>>();
        /// <summary>
        /// Has an entry for every quadrant that has received a tile, even when the count is zero,
        /// so HiddenTilesInQuadrant finds it.
        /// </summary>
        private readonly IDictionary<QuadrantId, int> _hiddenTilesByQuadrant = new Dictionary<QuadrantId, int>();
        /// <summary>
        /// Maps subject id to explore radius; it is emptied on each Tick, so a radius change shows
        /// up from the next tick.
        /// </summary>
        private readonly IDictionary<int, int> _subjectExploreRadiusCache = new Dictionary<int, int>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public event AllTilesPlacedHandler? OnAllTilesPlaced;
        public event TilesPunchedHandler? OnTilesPunched;

        [Inject]
        public TileService(
            ITileRepository tileRepository,
            ITileFactory tileFactory,
            IMapShapeService mapShapeService)
        {
            _tileRepository = tileRepository;
            _tileFactory = tileFactory;
            _mapShapeService = mapShapeService;
        }

        /// <summary>
        /// Looks up the exact runtime type, so asking for a base class or an interface other than
        /// ITile returns an empty sequence. The ITile entry is the live Tiles list; the other
        /// entries are lists built when the cache was made.
        /// </summary>
        public IEnumerable<T> GetTilesOfType<T>() where T : ITile
        {
            if (_tileTypesTiles == null)
                _tileTypesTiles = InitializeTileTypeCache();

            if (_tileTypesTiles.TryGetValue(typeof(T), out object tiles))
                return (IList<T>) tiles;

            return Enumerable.Empty<T>();
        }

        public bool Exists(Position position)
        {
            return _tilesByPosition.ContainsKey(position);
        }

        /// <summary>
        /// Uses the dictionary indexer, so an unknown position throws KeyNotFoundException; use
        /// TryGet or Exists when the position may lie off the map.
        /// </summary>
        public ITile Get(Position position)
        {
            return _tilesByPosition[position];
        }

        public bool TryGet(Position position, out ITile tile)
        {
            return _tilesByPosition.TryGetValue(position, out tile);
        }

        /// <summary>
        /// Returns the service's own list for that quadrant, not a copy, and throws for a quadrant
        /// that has no tiles.
        /// </summary>
        public IList<ITile> GetForQuadrant(QuadrantId quadrantId)
        {
            return _tilesByQuadrantId[quadrantId];
        }

        /// <summary>
        /// Newly generated tiles start hidden, with -1 as their visible-ticks value.
        /// </summary>
        public void PlaceTile(TileType type, TileStyle style, Biome biome, Position position, int numberOfResources, float heightLevel)
        {
            var exploration = new TileExploration
            (
                TileExplorationStatus.Hidden, -1
            );
            PlaceTile(type, style, biome, position, numberOfResources, exploration, heightLevel);
        }

        /// <summary>
        /// The defaults cover fresh tiles; Load passes the saved values. An originalResourceCount
        /// below zero means the original count is the current numberOfResources.
        /// </summary>
        private void PlaceTile(
            TileType type, TileStyle style, Biome biome,
            Position position, int numberOfResources, ITileExploration exploration,
            float heightLevel,
            IEnumerable<int>? harvesters = null, WaterLevel waterLevel = WaterLevel.None, int waterSpawnedAtTick = -1,
            bool waterHasSpawned = false, int originalResourceCount = -1, TileHoleState holeState = TileHoleState.NoHole)
        {
            harvesters ??= Enumerable.Empty<int>();

            var tile = _tileFactory.Create(
                type, style, biome,
                position, numberOfResources, exploration,
                harvesters, heightLevel, waterLevel,
                waterSpawnedAtTick, waterHasSpawned, originalResourceCount < 0 ? numberOfResources : originalResourceCount,
                holeState);


            // The quadrant must be set before the quadrant index and the hidden counter below,
            // which are both keyed by it.
            tile.QuadrantId = _mapShapeService.Shape.GetQuadrantId(position);
            _tilesByPosition[tile.Position] = tile;
            if (!_tilesByQuadrantId.ContainsKey(tile.QuadrantId))
                _tilesByQuadrantId[tile.QuadrantId] = new List<ITile>();
            _tilesByQuadrantId[tile.QuadrantId].Add(tile);
            Tiles.Add(tile);

            // Only neighbours placed earlier exist here, and the link is made in both directions,
            // so every adjacent pair ends up linked whatever the placement order.
            foreach (Position neighbouringPosition in tile.Position.NeighbouringPositions)
            {
                if (_tilesByPosition.TryGetValue(neighbouringPosition, out ITile neighbouringTile))
                {
                    neighbouringTile.AddNeighbouringTile(tile);
                    tile.AddNeighbouringTile(neighbouringTile);
                }
            }

            _tileTypesTiles = null; // Invalidate cache

            if (type.HasGrowingResources())
                TilesWithGrowingResources.Add(tile);

            tile.InitializeLightModifiers();

            // Ensures the counter exists at zero, so a quadrant whose tiles are all explored still
            // answers HiddenTilesInQuadrant.
            if (!_hiddenTilesByQuadrant.ContainsKey(tile.QuadrantId))
                _hiddenTilesByQuadrant[tile.QuadrantId] = 0;

            if (exploration.Status == TileExplorationStatus.Hidden)
                _hiddenTilesByQuadrant[tile.QuadrantId]++;

            // Keeps the hidden counter right after placement: a move out of Hidden decrements it
            // and a move back into Hidden increments it. A change between two non-hidden states
            // leaves it alone.
            exploration.OnStatusChangedAsObservable()
                .Subscribe(change =>
                {
                    (TileExplorationStatus oldStatus, TileExplorationStatus newStatus) = change;

                    if (oldStatus == TileExplorationStatus.Hidden && newStatus != TileExplorationStatus.Hidden)
                        _hiddenTilesByQuadrant[tile.QuadrantId]--;

                    if (oldStatus != TileExplorationStatus.Hidden && newStatus == TileExplorationStatus.Hidden)
                        _hiddenTilesByQuadrant[tile.QuadrantId]++;
                })
                .AddToSceneAndForget();
        }

        public void AllTilesPlaced()
        {
            OnAllTilesPlaced?.Invoke();
        }

        public int HiddenTilesInQuadrant(QuadrantId quadrantId)
        {
            return _hiddenTilesByQuadrant[quadrantId];
        }

        /// <summary>
        /// Sets the hole state on each tile first and then raises OnTilesPunched with the same
        /// positions. An unknown position throws inside Get.
        /// </summary>
        public void PunchHole(IEnumerable<Position> positions, TileHoleState holeState)
        {
            positions.ForEach(position => Get(position).HoleState = holeState);
            OnTilesPunched?.Invoke(positions);
        }

        public void PlaceAnimal(IAnimal animal)
        {
            _tilesByPosition[animal.CurrentPosition].AddAnimal(animal);
            // Looks up the tile at the animal's current position when depletion happens, and
            // throws if that tile did not hold the animal.
            animal.OnDepleted += () =>
            {
                if (!_tilesByPosition[animal.CurrentPosition].RemoveAnimal(animal))
                    throw new ApplicationException($"Could not remove animal {animal}");
            };
            // Keeps the tile contents in step with the animal by removing it from the source tile
            // and adding it to the target tile.
            animal.OnMoved += movement =>
            {
                _tilesByPosition[movement.From].RemoveAnimal(animal);
                _tilesByPosition[movement.To].AddAnimal(animal);
            };
        }

        public void PlaceBuilding(IBuilding building)
        {
            foreach (Position position in building.Positions)
                _tilesByPosition[position].Building = Optional.Of(building);

            // The building's water is a CompoundWater over the TileWater of every tile it covers,
            // so it reports the lowest level among them.
            building.Water = new CompoundWater
            (
                building.Positions
                    .Select(Get)
                    .Select(tile => tile.TileWater)
            );

            building.OnDestroyed += () =>
            {
                foreach (Position position in building.Positions)
                    _tilesByPosition[position].Building = Optional.Empty<IBuilding>();
            };
        }

        /// <summary>
        /// The result is the base move cost of leaving the from tile, plus explore time when the
        /// target is near unexplored ground. It is never less than one tick.
        /// </summary>
        public Movement Move(ISubject subject, Position from, Position to)
        {
            int exploreTicks = 0;
            if (subject.ExploreTimeMultiplier > 0)
            {
                ITile toTile = _tilesByPosition[to];

                var isAtEdge = false;

                // The radius is read from the subject at most once per tick for each subject id.
                if (!_subjectExploreRadiusCache.TryGetValue(subject.Id, out int exploreRadius))
                {
                    exploreRadius = subject.ExploreRadius;
                    _subjectExploreRadiusCache[subject.Id] = exploreRadius;
                }

                // Positions off the map are skipped by TryGet. The first unexplored tile within
                // the radius marks the move as being at the edge and stops the search.
                foreach (Position positionAround in to.WithinDistance(exploreRadius))
                {
                    if (TryGet(positionAround, out ITile tileAround))
                    {
                        if (!tileAround.IsExplored)
                        {
                            isAtEdge = true;

                            break;
                        }
                    }
                }

                // Example: with ExploreTicks 4 and ExploreTimeMultiplier 1.5 the cost is round(6)
                // = 6 extra ticks. With no unexplored tile in range it is 0.
                exploreTicks = isAtEdge
                    ? Mathf.RoundToInt(toTile.MovementCosts.ExploreTicks * subject.ExploreTimeMultiplier)
                    : 0;
            }

            ITile fromTile = _tilesByPosition[from];
            WaterLevel waterLevel = fromTile.TileWater.WaterLevel;
            int moveFromTicks = fromTile.MovementCosts.MoveAwayFromTicks;
            float movementTimeMultiplier = subject.MovementTimeMultiplier;
            float waterMultiplier = fromTile.TileWater.WaterMovementCosts.GetMovementCostsMultiplier(waterLevel);

            float terrainMultiplier = subject.GetTileSpecificMovementTimeMultiplier(fromTile);
            // Adds the water and terrain surcharges instead of multiplying them. Example: water
            // 1.2 and terrain 1.0 give 1.2, so 10 move-away ticks times a subject multiplier of
            // 1.5 gives round(18) = 18 ticks.
            float combinedMultiplier = waterMultiplier + terrainMultiplier - 1;

            var moveTicks = Mathf.RoundToInt(moveFromTicks * movementTimeMultiplier * combinedMultiplier);

            // A combined cost of zero or less is raised to one tick.
            return new Movement(from, to, Mathf.Clamp(moveTicks + exploreTicks, 1, int.MaxValue));
        }

        /// <summary>
        /// Groups by GetType() and builds a List of each concrete type through reflection, so the
        /// later (IList&lt;T&gt;) cast in GetTilesOfType succeeds for that exact type.
        /// </summary>
        private IDictionary<Type, object> InitializeTileTypeCache()
        {
            var tiles = _tilesByPosition.Values.GroupBy(t => t.GetType())
                .ToDictionary(pair => pair.Key, pair =>
                {
                    var result = (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(pair.Key));
                    pair.ForEach(o => result.Add(o));
                    return (object) result;
                });

            // The ITile entry points at the live Tiles list instead of a grouped copy.
            tiles[typeof(ITile)] = Tiles;
            return tiles;
        }

        /// <summary>
        /// Clears the repository first, so afterwards it holds exactly one DTO for each tile in
        /// Tiles.
        /// </summary>
        public void Save()
        {
            _tileRepository.RemoveAll();
            foreach (ITile tile in Tiles)
            {
                _tileRepository.Save(tile.ToDto());
            }
        }

        /// <summary>
        /// Rebuilds every tile through the same PlaceTile as generation, so indexes, neighbour
        /// links and hidden counts are rebuilt too. The event is raised only after the last tile is
        /// in place.
        /// </summary>
        public void Load()
        {
            _tileRepository.FindAll().ForEach(dto =>
            {
                PlaceTile(dto.Type, dto.Style, dto.Biome, Position.Of(dto.Position), dto.NumberOfResources, new TileExploration
                (
                    dto.ExplorationStatus, dto.ExplorationTicksVisible
                ), dto.HeightLevel, dto.Harvesters, dto.WaterLevel, dto.WaterCreatedAtTick,
                    dto.WaterHasSpawned, dto.OriginalResourceCount, dto.HoleState);
            });
            AllTilesPlaced();
        }

        public void Initialize()
        {
            _disposables.AddToScene();
        }

        public void Tick(Tick tick)
        {
            // Clearing here limits the explore radius cache to a single tick.
            _subjectExploreRadiusCache.Clear();
            foreach (ITile tile in TilesWithGrowingResources)
            {
                tile.Tick(tick);
            }
        }
    }
}
