/*
 * Exposes a tribe discontent's parameterless OnChanged event as an observable that emits the
 * discontent object on subscription and after every recalculation.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tribe.Discontent
{
    public static class TribeNeedsExtensions
    {
        public static IObservable<ITribeDiscontent> OnChangedAsObservable(this ITribeDiscontent tribeDiscontent) =>
            Observable.FromEvent<TribeDiscontentChangedHandler, ITribeDiscontent>(
                h => () => h(tribeDiscontent),
                h => tribeDiscontent.OnChanged += h,
                h => tribeDiscontent.OnChanged -= h
            ).StartWith(tribeDiscontent);

    }
}
