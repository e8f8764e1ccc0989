/*
 * Exposes a single resource's harvest events as UniRx observables. The harvested stream ends after
 * its first value through First, which disposes the subscription and removes the handler. The
 * start stream stays subscribed until its subscriber disposes it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public static class GrowingResourceExtensions
    {
        /// <summary>
        /// The conversion h =&gt; r =&gt; h(r) adapts the Action that FromEvent supplies to the
        /// resource's handler delegate type.
        /// </summary>
        public static IObservable<IGrowingResource<T>> OnResourceHarvestedAsObservable<T>(
            this IGrowingResource<T> growingResource) =>
            Observable.FromEvent<ResourceHarvestedHandler<IGrowingResource<T>>, IGrowingResource<T>>
                (h => r => h(r),
                    h => growingResource.OnResourceHarvested += h,
                    h => growingResource.OnResourceHarvested -= h)
                .First();

        public static IObservable<IGrowingResource<T>> OnResourceStartHarvestAsObservable<T>(
            this IGrowingResource<T> growingResource) =>
            Observable.FromEvent<ResourceStartHarvestHandler<IGrowingResource<T>>, IGrowingResource<T>>
                (h => r => h(r),
                    h => growingResource.OnResourceStartHarvest += h,
                    h => growingResource.OnResourceStartHarvest -= h);
    }
}
