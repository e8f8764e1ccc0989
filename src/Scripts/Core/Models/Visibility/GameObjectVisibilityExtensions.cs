/*
 * Turns a visibility's status-changed event into an observable of the new status. Nothing is
 * emitted on subscribe, only on later changes.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Visibility
{
    public static class VisibilityExtensions
    {
        public static IObservable<VisibilityStatus> OnStatusChangedAsObservable(this IVisibility visibility)
        {
            return Observable.FromEvent<VisibilityStatusChangedHandler, VisibilityStatus>(
                h => status => h(status),
                h => visibility.OnStatusChanged += h,
                h => visibility.OnStatusChanged -= h);
        }
    }
}
