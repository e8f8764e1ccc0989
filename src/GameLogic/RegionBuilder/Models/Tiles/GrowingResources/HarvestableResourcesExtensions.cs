/*
 * Exposes a harvestable resource's count changes as an observable of
 * GrowingResourceCountChangedResult, each carrying the old and new count; subscribing attaches the
 * handler, and disposing removes it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tiles.GrowingResources {
    public static class HarvestableResourcesExtensions {
        
        public static IObservable<GrowingResourceCountChangedResult> OnCountChangedAsObservable(this IHarvestableResources resources) {
            return Observable.FromEvent<CountChangedHandler, GrowingResourceCountChangedResult>(
                h => new CountChangedHandler((oldCount, newCount) => 
                    h(new GrowingResourceCountChangedResult(oldCount, newCount))),
                h => resources.OnCountChanged += h,
                h => resources.OnCountChanged -= h);
        }
        
    }
}
