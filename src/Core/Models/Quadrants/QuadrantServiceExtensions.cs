/*
 * Merges every quadrant's change stream into one. Each inner stream starts with its quadrant, so
 * subscribing emits every quadrant once before any real change.
 */
using System;
using System.Linq;
using UniRx;

namespace RALVALOR.Core.Models.Quadrants
{
    public static class QuadrantServiceExtensions
    {
        public static IObservable<IQuadrant> OnAnyQuadrantChangedAsObservable(this IQuadrantService quadrantService)
        {
            return Observable.Merge(quadrantService.Quadrants.Select(quadrant => quadrant.OnChangedAsObservable()));
        }
    }
}
