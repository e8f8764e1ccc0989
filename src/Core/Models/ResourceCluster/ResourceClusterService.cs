/*
 * Groups resource-bearing tiles into clusters once every tile is placed, and answers which cluster
 * covers a position. Initialize subscribes CreateClusters to the tile service's all-placed signal.
 * CreateClusters repeatedly takes a remaining resource tile, flood-fills its connected tiles of
 * the same type and quadrant into one cluster, and removes them from the remaining set. Position
 * lookups scan the cluster set and memoise hits in a dictionary, so they find nothing before
 * creation has run.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.ResourceClusters
{
    public class ResourceClusterService : IResourceClusterService, IInitializable
    {
        private readonly ITileService _tileService;
        private readonly ISet<ResourceCluster> _resourceClusters = new HashSet<ResourceCluster>();

        /// <summary>
        /// Holds only successful lookups; a position with no cluster is rescanned on every call. No
        /// entry is ever removed here.
        /// </summary>
        private readonly IDictionary<Position, ResourceCluster> _resourceClustersByPositionCache =
            new Dictionary<Position, ResourceCluster>();

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(ResourceClusterService));
        public event ResourceClustersCreatedHandler? OnResourceClustersCreated;
        public event ResourceClusterDiscoveredHandler? OnResourceClusterDiscovered;

        public IEnumerable<ResourceCluster> Clusters => _resourceClusters;

        [Inject]
        public ResourceClusterService(ITileService tileService)
        {
            _tileService = tileService;
        }

        public void Initialize()
        {
            _tileService.OnAllTilesPlacedAsObservable().Subscribe(_ => CreateClusters()).AddToScene();
        }

        public bool TryGetClusterAt(Position position, out ResourceCluster? resourceCluster)
        {
            if (_resourceClustersByPositionCache.TryGetValue(position, out var cluster))
            {
                resourceCluster = cluster;
                return true;
            }

            // Falls back to a linear scan; a found cluster is stored so the next lookup of that
            // position hits the dictionary.
            if (HasClusterAtPosition(position, out var computedCluster))
            {
                _resourceClustersByPositionCache.Add(position, computedCluster!);
                resourceCluster = computedCluster;
                return true;
            }

            resourceCluster = null;
            return false;
        }

        private ResourceCluster? GetClusterAtPosition(Position position)
        {
            return TryGetClusterAt(position, out var cluster) ? cluster : null;
        }

        public IEnumerable<ResourceCluster> GetClustersForPositions(IEnumerable<Position> positions)
        {
            // Positions without a cluster are dropped, so the result can be shorter than the
            // input, and several positions in one cluster yield that cluster once each.
            return positions.Select(GetClusterAtPosition).Where(cluster => cluster is not null);
        }

        public void CreateClusters()
        {
            var stopwatch = Stopwatch.StartNew();
            var remainingTiles = _tileService.Tiles.Where(tile => tile.Type.HasResource())
                .OrderBy(tile => tile.QuadrantId).ToHashSet();

            var searchStack = new Stack<ITile>();
            searchStack.Push(remainingTiles.First());
            // The stack never holds more than one tile: each pass builds one cluster and pushes a
            // single remaining tile. For example, three separate blobs give three passes and three
            // clusters.
            while (searchStack.Count > 0)
            {
                var tile = searchStack.Pop();

                var blobTiles = FindConnectedTilesOfSameType(tile).ToHashSet();
                // Removing the whole blob stops a later pass from starting inside an already
                // clustered area.
                remainingTiles.ExceptWith(blobTiles);
                var resourceType = tile.Type.GetAssociatedResource();
                var resourceCluster = new ResourceCluster(resourceType, blobTiles);

                // An undiscovered cluster gets a subscription that marks it discovered and raises
                // the service event; AddToScene ties the subscription to the scene.
                if (!resourceCluster.IsDiscovered)
                {
                    resourceCluster.OnClusterDiscoveredAsObservable().Subscribe(_ =>
                    {
                        resourceCluster.IsDiscovered = true;
                        OnResourceClusterDiscovered?.Invoke(resourceCluster);
                    }).AddToScene();
                }

                _resourceClusters.Add(resourceCluster);

                if (remainingTiles.Count > 0)
                {
                    searchStack.Push(remainingTiles.First());
                }
            }

            stopwatch.Stop();
            Logger.LogDebug($"Created {_resourceClusters.Count} resource clusters in {stopwatch.ElapsedMilliseconds}ms");

            OnResourceClustersCreated?.Invoke();
        }

        /// <summary>
        /// Marking a tile visited when it is pushed, not when it is popped, keeps it from being
        /// pushed twice. Only neighbours with the start tile's exact type and quadrant are
        /// accepted, so a blob that crosses a quadrant boundary becomes separate clusters. The
        /// returned set includes the start tile.
        /// </summary>
        private static IEnumerable<ITile> FindConnectedTilesOfSameType(ITile tile)
        {
            var visited = new HashSet<ITile>();
            var stack = new Stack<ITile>();
            stack.Push(tile);
            visited.Add(tile);

            while (stack.Count > 0)
            {
                var t = stack.Pop();
                var neighbours = t.NeighbouringTilesExclusive
                    .Where(neighbour =>
                        !visited.Contains(neighbour) && neighbour.Type == tile.Type &&
                        neighbour.QuadrantId == tile.QuadrantId);

                foreach (var n in neighbours)
                {
                    stack.Push(n);
                    visited.Add(n);
                }
            }

            return visited;
        }


        /// <summary>
        /// Scans every cluster, twice on a hit (Any, then First), and returns the first cluster
        /// containing the position.
        /// </summary>
        private bool HasClusterAtPosition(Position position, out ResourceCluster? cluster)
        {
            if (_resourceClusters.Any(a => a.HasPosition(position)))
            {
                cluster = _resourceClusters.First(b => b.HasPosition(position));
                return true;
            }

            cluster = null;
            return false;
        }
    }
}
