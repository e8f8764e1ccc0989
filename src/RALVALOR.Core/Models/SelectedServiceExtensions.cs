/*
 * Turns a selection-change event into a stream of (previous, current) pairs.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class SelectedServiceExtensions
    {
        public static IObservable<Tuple<T, T>> OnSelectionChangedAsObservable<T>(this ISelectedService<T> service)
            where T : class
        {
            var observable = Observable.FromEvent<SelectionChangedHandler<T>, Tuple<T, T>>(
                h => (previous, current) => { h(Tuple.Create(previous, current)); },
                h => service.OnSelectionChanged += h,
                h => service.OnSelectionChanged -= h);

            // With nothing selected, only future changes arrive. Otherwise the stream opens with
            // (null, Selected): the previous slot is default(T), which is null because T is a
            // class.
            if (service.Selected == null) return observable;
            return observable.StartWith(Tuple.Create(default(T), service.Selected));
        }
    }
}
