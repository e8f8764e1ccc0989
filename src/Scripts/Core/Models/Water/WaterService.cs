/*
 * Keeps the map split into connected clusters: water clusters of tiles with a water level above
 * zero, and land clusters of tiles at None. Raising or lowering the water changes each tile's
 * water in parallel, drops the cached water clusters and rebuilds all clusters. After that it
 * raises OnWaterLevelChanged. Placing or destroying a building that blocks water, or loading a
 * save, also triggers a rebuild. Each rebuild runs a flood fill, applies water-blocking buildings
 * through WaterBlockingCalculator, and records which levels each water cluster contains. After
 * that it raises OnWaterClusterChanged. The query methods answer only from this stored state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Water
{
    public class WaterService : IWaterService, IPersistenceObserver, IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(WaterService));
        
        private readonly ITileService _tileService;
        private readonly ITickService _tickService;
        private readonly IBuildingService _buildingService;
        
        public event WaterLevelChangedHandler OnWaterLevelChanged;
        public event WaterClusterChangedHandler OnWaterClusterChanged;
        
        public IList<TileCluster> LandClusters { get; private set; } = new List<TileCluster>();
        public IList<TileCluster> WaterClusters { get; private set; } = new List<TileCluster>();
        
        /// <summary>
        /// Maps each land position to the index of its cluster in LandClusters. It is refilled by
        /// every land flood fill.
        /// </summary>
        private readonly IDictionary<Position, int> _landClusterIndexCache = new Dictionary<Position, int>();
        
        /// <summary>
        /// The distinct water levels found in each water cluster, rebuilt after every cluster
        /// update.
        /// </summary>
        private readonly IDictionary<TileCluster, ISet<WaterLevel>> _clusterWaterLevels = new Dictionary<TileCluster, ISet<WaterLevel>>();

        /// <summary>
        /// One shared instance. Initialize hands it to every tile's TileWater, so blocked positions
        /// written during an update are seen by all tiles without assigning it again.
        /// </summary>
        private readonly WaterBlockingElements _waterBlockingElements = new WaterBlockingElements();
        /// <summary>
        /// Stores answers per ordered pair, so (a, b) and (b, a) are separate entries. It is
        /// cleared on every cluster update.
        /// </summary>
        private readonly IDictionary<(Position position, Position otherPosition), bool> _isInSameLandClusterCache = new Dictionary<(Position position, Position otherPosition), bool>();

        /// <summary>
        /// The water clusters from the last flood fill, before blocking is applied; null means they
        /// must be computed again. Only RaiseWaterLevels and LowerWaterLevels reset it. A building
        /// change therefore reuses the flood fill and only runs the blocking step again.
        /// </summary>
        private IList<TileCluster> _waterClusterCache;

        [Inject]
        public WaterService(ITileService tileService, ITickService tickService, IBuildingService buildingService)
        {
            _tileService = tileService;
            _tickService = tickService;
            _buildingService = buildingService;
        }
        
        public void Initialize()
        {
            // Once every tile has been placed, each tile gets the same shared blocking object.
            _tileService.OnAllTilesPlacedAsObservable()
                .Subscribe(_ =>
                {
                    foreach (var tile in _tileService.Tiles)
                    {
                        tile.TileWater.WaterBlockingElements = _waterBlockingElements;
                    }
                })
                .AddToScene();
            
            // Only buildings that block water trigger a rebuild, whether they are placed or
            // destroyed.
            _buildingService.OnBuildingPlacedAsObservable()
                .Merge(_buildingService.OnBuildingDestroyedAsObservable())
                .Where(building => building is IWaterBlockingBuilding)
                .Subscribe(_ => UpdateClusters())
                .AddToScene();
        }

        public void RaiseWaterLevels(float newPercentageOfTilesWithWater)
        {
            var currentTick = _tickService.Tick.Round;
            
            // Tiles that already hold water rise first, all with the same tick value.
            Parallel.ForEach(_tileService.Tiles, tile =>
            {
                if (tile.TileWater.WaterLevel != WaterLevel.None)
                {
                    tile.TileWater.Raise(currentTick);
                }
            });

            // The query is lazy, so it runs only at Take/ForEach, after the parallel raise above.
            // OrderBy buffers the dry tiles before the first one is flooded, so changes made by
            // RaiseOrSpawnWater do not change which tiles are picked.
            var lowestTilesWithoutWater = _tileService.Tiles
                .Where(tile => tile.TileWater.WouldBeWaterLevel == WaterLevel.None)
                .OrderBy(tile => tile.HeightLevel);

            // Rounded down; for example, 1000 tiles at 0.25 gives 250, and 0.2509 also gives 250.
            var numberOfTilesThatShouldHaveWater = Mathf.FloorToInt(_tileService.Tiles.Count * newPercentageOfTilesWithWater);

            lowestTilesWithoutWater
                .Take(numberOfTilesThatShouldHaveWater)
                .ForEach(tile =>
                {
                    // Up to that many of the lowest still-dry tiles receive water; with fewer dry
                    // tiles, all of them do.
                    tile.RaiseOrSpawnWater(currentTick);
                });

            // Water levels changed, so the cached flood fill is stale and must be run again.
            _waterClusterCache = null;
            UpdateClusters();
            
            OnWaterLevelChanged?.Invoke(WaterChangeMode.Raise);
            
            Logger.LogInfo("Water levels raised");
        }
        
        public void LowerWaterLevels()
        {
            // Only tiles that would still have water are lowered.
            Parallel.ForEach(_tileService.Tiles, tile =>
            {
                if (tile.TileWater.WouldBeWaterLevel != WaterLevel.None)
                {
                    tile.TileWater.Lower();
                }
            });

            _waterClusterCache = null;
            UpdateClusters();
            
            OnWaterLevelChanged?.Invoke(WaterChangeMode.Lower);
            
            Logger.LogInfo("Water levels lowered");
        }

        public bool IsInSameLandCluster(Position position, Position otherPosition)
        {
            // Without land clusters, which happens when no tile holds water, every pair counts as
            // connected.
            if (LandClusters.Count == 0)
            {
                return true;
            }

            if (_isInSameLandClusterCache.TryGetValue((position, otherPosition), out var isInSameLandCluster))
            {
                return isInSameLandCluster;
            }
            
            // A position missing from the index, such as a water tile, gives false and is not
            // stored in the pair cache.
            if (_landClusterIndexCache.TryGetValue(position, out var landClusterIndex) &&
                _landClusterIndexCache.TryGetValue(otherPosition, out var otherLandClusterIndex))
            {
                var isSameCluster = landClusterIndex == otherLandClusterIndex;
                _isInSameLandClusterCache[(position, otherPosition)] = isSameCluster;
                return isSameCluster;
            }

            return false;
        }
        
        public bool IsInWater(Position position)
        {
            // A linear search over the positions of every water cluster.
            return WaterClusters.Count > 0 && WaterClusters.Any(waterCluster => waterCluster.Positions.Contains(position));
        }

        public bool IsPositionConnectedToWaterOfLevel(Position position, WaterLevel waterLevel)
        {
            if (WaterClusters.Count == 0)
            {
                return false;
            }
            
            if (!IsInWater(position))
            {
                return false;
            }

            // IsInWater passed, so a water cluster contains this position.
            var cluster = ClusterAt(position);
        
            if (!_clusterWaterLevels.ContainsKey(cluster))
            {
                return false;
            }
        
            return _clusterWaterLevels[cluster].Contains(waterLevel);
        }

        public TileCluster ClusterAt(Position position)
        {
            // While any water cluster exists, only water clusters are searched, so a land position
            // gives null. FirstOrDefault also gives null when no cluster contains the position.
            return WaterClusters.Count > 0 ? 
                WaterClusters.FirstOrDefault(waterCluster => waterCluster.Positions.Contains(position)) : 
                LandClusters.FirstOrDefault(landCluster => landCluster.Positions.Contains(position));
        }
        
        private void UpdateClusters()
        {
            var stopwatch = Stopwatch.StartNew();

            var tilesWithWater = _tileService
                .Tiles.Where(tile => tile.TileWater.WaterLevel > 0)
                .ToHashSet();
            
            // Land clusters are about to be rebuilt, so old pair answers may be wrong.
            _isInSameLandClusterCache.Clear();

#region Water Clusters - above zero

            // With no water anywhere, all clusters and the land index are emptied, which makes
            // IsInSameLandCluster return true everywhere.
            if (tilesWithWater.Count == 0)
            {
                WaterClusters.Clear();
                LandClusters.Clear();
                _landClusterIndexCache.Clear();
            }
            else
            {
                // The blocked positions are cleared only before a fresh flood fill; the calculator
                // below fills them again.
                if (_waterClusterCache == null)
                {
                    _waterBlockingElements.Clear();
                    _waterClusterCache = UpdateClusters(tilesWithWater, 
                        waterLevel => waterLevel > 0);
                }

                WaterClusters = _waterClusterCache;
            }
            
            // Collects the blocking elements of every water-blocking building. The calculator then
            // works on the clusters before blocking and replaces both WaterClusters and the shared
            // blocked positions.
            var waterBlockingElements = _buildingService
                .GetBuildingsOfType<IWaterBlockingBuilding>()
                .SelectMany(b => b.WaterBlockingElements)
                .ToList();
            
            (_waterBlockingElements.BlockedPositions, WaterClusters) = new WaterBlockingCalculator(WaterClusters, waterBlockingElements)
                .Calculate();
#endregion

#region Land Clusters - exactly zero

            // Land clusters and their index are rebuilt only when water exists; otherwise they
            // were already cleared above.
            if (tilesWithWater.Count > 0)
            {
                var landTiles = _tileService.Tiles.Where(tile => tile.TileWater.WaterLevel == WaterLevel.None);
                LandClusters = UpdateClusters(landTiles, waterLevel => waterLevel == WaterLevel.None, _landClusterIndexCache);
            }
#endregion
            
            // Runs after blocking, so the level sets are keyed by the final water clusters.
            UpdateWaterClusterWaterLevels();
            
            stopwatch.Stop();
            Logger.LogDebug($"Updating clusters took {stopwatch.ElapsedMilliseconds} ms");

            // Raised last, after every collection and cache matches the new state.
            OnWaterClusterChanged?.Invoke();
        }
        
        /// <summary>
        /// Builds clusters by flood fill, starting from each input tile not yet visited. The
        /// visited set is shared across all clusters, so each tile ends up in exactly one cluster.
        /// Cluster indexes start at 0 and follow discovery order, so each index written to the
        /// cache matches the cluster's position in the returned list.
        /// </summary>
        private static IList<TileCluster> UpdateClusters(IEnumerable<ITile> tiles, Predicate<WaterLevel> predicate, IDictionary<Position, int> indexCache = null)
        {
            indexCache?.Clear();
            
            var clusters = new List<TileCluster>();
            var allVisitedTiles = new HashSet<Position>();

            var clusterIndex = 0;
            
            foreach (var tile in tiles)
            {
                if (!allVisitedTiles.Contains(tile.Position))
                {
                    var cluster = new List<ITile>();
                    
                    ExploreConnectedTilesStack(tile, cluster, allVisitedTiles, predicate, indexCache, clusterIndex);
                    
                    clusters.Add(new TileCluster(cluster));

                    clusterIndex++;
                }
            }

            return clusters;
        }
        
        /// <summary>
        /// An iterative depth-first search with an explicit stack instead of recursion. A tile can
        /// be pushed more than once; the visited check on pop skips the repeats. The start tile is
        /// added without checking the predicate, while neighbours are added only if they pass it.
        /// </summary>
        private static void ExploreConnectedTilesStack(ITile startTile, ICollection<ITile> clusterTiles, ISet<Position> visitedTiles, Predicate<WaterLevel> predicate, IDictionary<Position, int> indexCache = null, int clusterIndex = 0)
        {
            var stack = new Stack<ITile>();
            stack.Push(startTile);
            
            while (stack.Count > 0)
            {
                var currentTile = stack.Pop();
                var tilePosition = currentTile.Position;
                
                if (!visitedTiles.Contains(tilePosition))
                {
                    clusterTiles.Add(currentTile);
                    visitedTiles.Add(tilePosition);
                    
                    if (indexCache is not null)
                    {
                        indexCache[tilePosition] = clusterIndex;
                    }
                
                    foreach (var neighbourTile in currentTile.NeighbouringTilesExclusive)
                    {
                        if (predicate(neighbourTile.TileWater.WaterLevel) && 
                            !visitedTiles.Contains(neighbourTile.Position))
                        {
                            stack.Push(neighbourTile);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads each position's current tile level to build the set of distinct levels per water
        /// cluster.
        /// </summary>
        private void UpdateWaterClusterWaterLevels()
        {
            _clusterWaterLevels.Clear();

            if (WaterClusters.Count == 0)
            {
                return;
            }
            
            WaterClusters.ForEach(waterCluster =>
            {
                var waterLevels = new HashSet<WaterLevel>();

                waterCluster.Positions.ForEach(position =>
                {
                    var waterLevel = _tileService.Get(position).TileWater.WaterLevel;
                    
                    waterLevels.Add(waterLevel);
                });
                
                _clusterWaterLevels.Add(waterCluster, waterLevels);
            });
        }

        /// <summary>
        /// After loading, clusters are rebuilt from the loaded tile state, and listeners are told
        /// with the Initialize mode.
        /// </summary>
        public void OnLoaded()
        {
            UpdateClusters();
            OnWaterLevelChanged?.Invoke(WaterChangeMode.Initialize);
        }
    }
}
