/*
 * Wraps three quadrant events as observables that emit the quadrant itself. Each starts with the
 * quadrant, so a subscriber gets one value at once and then one per event.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Quadrants
{
    public static class QuadrantExtensions
    {
        public static IObservable<IQuadrant> OnChangedAsObservable(this IQuadrant quadrant)
        {
            return Observable.FromEvent<QuadrantChangedHandler, IQuadrant>(
                h => () =>
                {
                    h(quadrant);
                },
                h => quadrant.OnChanged += h,
                h => quadrant.OnChanged -= h
            ).StartWith(quadrant);
        }

        /// <summary>
        /// Same pattern for discoverable-resource changes.
        /// </summary>
        public static IObservable<IQuadrant> OnDiscoverableResourceChangedAsObservable(this IQuadrant quadrant)
        {
            return Observable.FromEvent<DiscoverableResourceChangedHandler, IQuadrant>(
                h => () =>
                {
                    h(quadrant);
                },
                h => quadrant.OnDiscoverableResourceChanged += h,
                h => quadrant.OnDiscoverableResourceChanged -= h
            ).StartWith(quadrant);
        }
        
        public static IObservable<IQuadrant> OnStatusChangedAsObservable(this IQuadrant quadrant)
        {
            return Observable.FromEvent<StatusChangedHandler, IQuadrant>(
                h => status =>
                {
                    h(quadrant);
                },
                h => quadrant.OnStatusChanged += h,
                h => quadrant.OnStatusChanged -= h
            ).StartWith(quadrant);
        }
    }
}
