/*
 * Turns a decoration's destroyed and visibility events into observables. Unlike the tier wrappers,
 * they emit nothing on subscription, only on later events.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.TileDecorations
{
    public static class DecorationExtensions
    {
        public static IObservable<IDecoration> OnDestroyedAsObservable(this IDecoration decoration)
        {
            return Observable.FromEvent<DecorationDestroyedHandler, IDecoration>(h => () => h(decoration),
                h => decoration.OnDestroyed += h, h => decoration.OnDestroyed -= h);
        }

        public static IObservable<bool> OnVisibilityChangedAsObservable(this IDecoration decoration)
        {
            // Passes on the event's bool argument unchanged.
            return Observable.FromEvent<DecorationVisibilityChangedHandler, bool>(h => visible => h(visible),
                h => decoration.OnHiddenChanged += h, h => decoration.OnHiddenChanged -= h);
        }
    }
}
