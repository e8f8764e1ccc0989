/*
 * Turns growing-resource events into UniRx observables, attaching one handler per subscription and
 * detaching it when the subscription is disposed.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tiles.GrowingResources {
    public static class GrowingResourcesExtensions {
        
        /// <summary>
        /// Each spawned resource is passed on typed as IGrowingResource&lt;T&gt;.
        /// </summary>
        public static IObservable<IGrowingResource<T>> OnResourceSpawnedAsObservable<T>(this IGrowingResources<T> growingResources) where T : IGrowingResource<T> {
            return Observable.FromEvent<ResourceSpawnedHandler<T>, IGrowingResource<T>>(
                h => new ResourceSpawnedHandler<T>(r => h(r)),
                h => growingResources.OnResourceSpawned += h,
                h => growingResources.OnResourceSpawned -= h);
        }
        
        /// <summary>
        /// StartWith emits the collection itself as soon as a subscriber subscribes, so the current
        /// state arrives before any change; each later change emits the same collection object
        /// again.
        /// </summary>
        public static IObservable<IGrowingResources<T>> OnResourcesChangedAsObservable<T>(this IGrowingResources<T> growingResources) where T : IGrowingResource<T> {
            return Observable.FromEvent<ResourcesChangedHandler, IGrowingResources<T>>(
                h => new ResourcesChangedHandler(() => h(growingResources)),
                h => growingResources.OnResourcesChanged += h,
                h => growingResources.OnResourcesChanged -= h).StartWith(growingResources);
        }
        
    }
}
