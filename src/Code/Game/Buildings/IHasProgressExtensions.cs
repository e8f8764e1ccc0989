/*
 * Wraps a progress-changed event as an observable that emits the source object when subscribed and
 * again on each change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class HasProgressExtensions
{
    public static IObservable<IHasProgress> OnProgressChangedAsObservable(this IHasProgress hasProgress)
    {
        return Observable
            .FromEvent<ProgressChangedHandler, IHasProgress>(
                h => () => h(hasProgress),
                h => hasProgress.OnProgressChanged += h, 
                h => hasProgress.OnProgressChanged -= h)
            .StartWith(hasProgress);
    }
}
}
