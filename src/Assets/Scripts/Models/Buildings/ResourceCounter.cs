/*
 * Finds the resource tiles that a building counts and reports their totals. Resources builds a
 * cache on first use. It gathers the positions of the building's tiles and their neighbours, asks
 * the supplied cluster function for clusters at those positions and keeps the one matching the
 * building's resource type. It then stores that type's resource from each of the cluster's tiles.
 * Count and OriginalCount sum over that cache, and the extension merges the change streams of the
 * cached resources into one signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Util;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings {
    public class ResourceCounter {
        private readonly IResourceCountingBuilding _resourceCountingBuilding;
        private readonly Func<IEnumerable<ITile>> _tiles;
        private readonly Func<IEnumerable<Position>, IEnumerable<ResourceCluster>> _resourceClusterFunc;

        public int Count => Resources.Sum(resource => resource.Count);
        public int OriginalCount => Resources.Sum(resource => resource.GetOriginalResourceCount(true));
        public IList<IHarvestableResources> Resources {
            get {
                if (NeedsInitialization) {
                    InitializeResourceCache();
                }

                return _resources;
            }
        }

        /// <summary>
        /// An empty cache counts as uninitialized, so a matching cluster with no tiles makes every
        /// read of Resources rebuild it.
        /// </summary>
        private bool NeedsInitialization => _resources.Count == 0;

        private IList<IHarvestableResources> _resources = new List<IHarvestableResources>();

        public ResourceCounter(
            IResourceCountingBuilding resourceCountingBuilding,
            Func<IEnumerable<ITile>> tiles,
            Func<IEnumerable<Position>, IEnumerable<ResourceCluster>> resourceClusterFunc
        ) {
            _resourceCountingBuilding = resourceCountingBuilding;
            _tiles = tiles;
            _resourceClusterFunc = resourceClusterFunc;
        }
        
        private void InitializeResourceCache() {
            var resourceCounting = _resourceCountingBuilding;
            // Inclusive neighbours widen the search by one ring, so a cluster touching the
            // building's edge is found. Positions repeated by overlapping rings are collapsed
            // later by Distinct on the clusters.
            var positions = _tiles().SelectMany(tile => tile.NeighbouringTilesInclusive).Select(tile => tile.Position);
            var clustersOfCorrectType = _resourceClusterFunc(positions)
                .Where(resourceCluster => resourceCluster.Type == resourceCounting.ResourceType)
                .Distinct()
                .ToList();

            // A building must border exactly one cluster of its type: more than one distinct match
            // throws here, and none makes First throw below.
            if (clustersOfCorrectType.Count > 1) {
                throw new Exception($"Found multiple clusters of type {resourceCounting.ResourceType} for building {resourceCounting}");
            }
            
            var resourceCluster = clustersOfCorrectType.First();

            _resources = resourceCluster.Tiles
                .Select(tile => tile.Resources.GetResource(resourceCounting.ResourceType))
                .ToList();
        }
    }

    public static class ResourceCounterExtensions {
        /// <summary>
        /// StartWith emits once on subscribe so listeners can read the count right away. The
        /// streams come from the resources cached when this method is called, so a later rebuild of
        /// the cache is not followed.
        /// </summary>
        public static IObservable<Unit> OnCountChangedAsObservable(this ResourceCounter counter) {
            return counter.Resources
                .Select(resource => resource.OnCountChangedAsObservable())
                .Merge()
                .AsUnitObservable()
                .StartWith(Unit.Default);
        }
    }
}
