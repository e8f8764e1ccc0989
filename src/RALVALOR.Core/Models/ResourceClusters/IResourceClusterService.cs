/*
 * Declares a source of resource clusters: the full set of clusters and a lookup by positions. It
 * also has two events, one without arguments for cluster creation and one that carries a
 * discovered cluster.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.ResourceClusters
{
    public delegate void ResourceClusterDiscoveredHandler(ResourceCluster resourceCluster);
    public delegate void ResourceClustersCreatedHandler();

    public interface IResourceClusterService
    {
        event ResourceClustersCreatedHandler OnResourceClustersCreated;
        event ResourceClusterDiscoveredHandler OnResourceClusterDiscovered;

        IEnumerable<ResourceCluster> Clusters { get; }

        IEnumerable<ResourceCluster> GetClustersForPositions(IEnumerable<Position> positions);
    }
}
