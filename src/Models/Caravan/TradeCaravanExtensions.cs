/*
 * Turns the trade change event into an observable that first emits the trade held when the method
 * is called, then each newly set trade.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Pathfinding;
using UniRx;

namespace RALVALOR.Core.Models.Caravan
{
    public static class TradeCaravanExtensions
    {
        public static IObservable<ITrade> OnCurrentTradeChangedAsObservable(this ITradeCaravan tradeCaravan)
        {
            return Observable.FromEvent<CurrentTradeChangedHandler, ITrade>(
                h => trade => h(trade),
                h => tradeCaravan.OnCurrentTradeChanged += h,
                h => tradeCaravan.OnCurrentTradeChanged -= h
            ).StartWith(tradeCaravan.CurrentTrade);
        }
    }
}
