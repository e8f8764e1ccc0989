/*
 * Exposes the storage's production-stats event as an observable that emits the storage itself,
 * once immediately on subscribe and again on every change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public static class HistoryResourceStorageExtensions
    {
        public static IObservable<IHistoryResourceStorage> OnStatsChangedAsObservable(
            this IHistoryResourceStorage historyResourceStorage
        )
        {
            // The event's delegate takes no arguments, so the conversion closes over the storage
            // and emits it as the value.
            return Observable.FromEvent<ProductionStatsChangeHandler, IHistoryResourceStorage>(
                handler => () => handler(historyResourceStorage),
                h => historyResourceStorage.OnProductionStatsChanged += h,
                h => historyResourceStorage.OnProductionStatsChanged -= h
            ).StartWith(historyResourceStorage);
        }
    }
}
