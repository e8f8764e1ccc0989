/*
 * Turns the position service's hover and focus events into UniRx streams of positions, each
 * prefixed with the current position when one is set.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class PositionServiceExtensions
    {
        public static IObservable<Position> OnPositionHoveredAsObservable(this IPositionService service)
        {
            var observable = Observable.FromEvent<PositionHoveredHandler, Position>(
                h => p => { h(p); }, h => service.OnPositionHovered += h,
                h => service.OnPositionHovered -= h);

            // With no hovered position yet, subscribers get only future hovers. Otherwise the
            // position read here, when the stream is built, is replayed first to each subscriber.
            if (service.HoveredPosition == null) return observable;
            return observable.StartWith(service.HoveredPosition);
        }

        public static IObservable<Position> OnPositionFocusedAsObservable(this IPositionService service)
        {
            var observable = Observable.FromEvent<PositionFocusedHandler, Position>(
                h => p => { h(p); }, h => service.OnPositionFocused += h,
                h => service.OnPositionFocused -= h);

            if (service.FocusedPosition == null) return observable;
            return observable.StartWith(service.FocusedPosition);
        }
    }
}
