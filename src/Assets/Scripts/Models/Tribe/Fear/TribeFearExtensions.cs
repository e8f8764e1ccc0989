/*
 * Wraps a tribe fear's argument-less OnChanged event as an observable that emits the fear object
 * on subscription and after every tick.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tribe.Fear
{
    public static class TribeFearExtensions
    {
        public static IObservable<ITribeFear> OnChangedAsObservable(this ITribeFear tribeFear) =>
            Observable.FromEvent<TribeFearChangedHandler, ITribeFear>(
                h => () => h(tribeFear),
                h => tribeFear.OnChanged += h,
                h => tribeFear.OnChanged -= h
            ).StartWith(tribeFear);
    }
}
