/*
 * Wraps the two change events of an IActivatable as bool streams. Each stream emits a value first
 * and then the fresh value read at each event, and unsubscribing detaches the handler.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class ActivatableExtensions
    {
        public static IObservable<bool> OnChangedAsObservable(this IActivatable activatable)
        {
            // StartWith takes Active when this method runs, not at subscribe time, so a stream
            // that is kept and subscribed later opens with that older value.
            return Observable.FromEvent<ActivatableChangedHandler, bool>(
                    h => () => h(activatable.Active),
                    h => activatable.OnChanged += h,
                    h => activatable.OnChanged -= h)
                .StartWith(activatable.Active);
        }
        
        public static IObservable<bool> OnCanBeChangedChangedAsObservable(this IActivatable activatable)
        {
            return Observable.FromEvent<ActivatableChangedHandler, bool>(
                    h => () => h(activatable.CanBeActivated),
                    h => activatable.OnCanBeChangedChanged += h,
                    h => activatable.OnCanBeChangedChanged -= h)
                .StartWith(activatable.CanBeActivated);
        }
    }
}
