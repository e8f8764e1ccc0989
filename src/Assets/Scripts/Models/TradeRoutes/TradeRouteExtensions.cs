/*
 * Wraps a trade route's argument-less OnChanged event as an observable that emits the route
 * itself, first on subscription and then on every change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public static class TradeRouteExtensions
    {
        public static IObservable<ITradeRoute> OnChangedAsObservable(
            this ITradeRoute tradeRoute) =>
            Observable.FromEvent<TradeChangedHandler, ITradeRoute>(
                h => () => h(tradeRoute),
                h => tradeRoute.OnChanged += h,
                h => tradeRoute.OnChanged -= h
            ).StartWith(tradeRoute);
    }
}
