/*
 * Turns a tutorial's OnChanged event into an observable of that tutorial. It first emits the
 * tutorial right away, so subscribers see the current state before any change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials
{
    public static class TutorialExtensions
    {
        public static IObservable<ITutorial> OnChangedAsObservable(this ITutorial tutorial)
        {
            return Observable.FromEvent<TutorialChangedHandler, ITutorial>(
                h => () => h(tutorial),
                h => tutorial.OnChanged += h,
                h => tutorial.OnChanged -= h)
                .StartWith(tutorial);
        }
    }
}
