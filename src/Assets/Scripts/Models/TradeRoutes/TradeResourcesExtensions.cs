/*
 * Turns a trade-resources object's change event into an observable that first emits the object
 * itself and then the argument of every raised event; the handler is attached on subscribe and
 * removed on dispose.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public static class TradeResourcesExtensions
    {
        public static IObservable<ITradeResources> OnTradeResourcesChangedAsObservable(
            this ITradeResources tradeResources) =>
            Observable.FromEvent<TradeResourcesChangedHandler, ITradeResources>(
                h => r => h(r),
                h => tradeResources.OnTradeResourcesChanged += h,
                h => tradeResources.OnTradeResourcesChanged -= h
            ).StartWith(tradeResources);
    }
}
