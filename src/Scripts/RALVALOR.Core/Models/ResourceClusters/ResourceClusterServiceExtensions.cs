/*
 * Wraps two resource-cluster events as UniRx observables. Each subscription attaches its own
 * handler to the service event, and disposing the subscription detaches it again.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.ResourceClusters
{
    public static class ResourceClusterServiceExtensions
    {

        public static IObservable<Unit> OnResourceClustersCreatedAsObservable(this IResourceClusterService resourceClusterService)
        {
            // The parameterless event carries no data, so the conversion lambda adapts the
            // observer callback to it and pushes Unit.Default on every raise.
            return Observable.FromEvent<ResourceClustersCreatedHandler, Unit>(h => () => h(Unit.Default),
                    h => resourceClusterService.OnResourceClustersCreated += h,
                    h => resourceClusterService.OnResourceClustersCreated -= h);
        }
        
        public static IObservable<ResourceCluster> OnResourceClusterDiscoveredAsObservable(this IResourceClusterService resourceClusterService)
        {
            // The discovered cluster passes straight through as the emitted value.
            return Observable.FromEvent<ResourceClusterDiscoveredHandler, ResourceCluster>(h => r => h(r),
                h => resourceClusterService.OnResourceClusterDiscovered += h,
                h => resourceClusterService.OnResourceClusterDiscovered -= h);
        }

    }
}
