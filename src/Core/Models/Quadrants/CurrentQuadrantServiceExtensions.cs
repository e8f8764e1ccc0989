/*
 * Turns the quadrant-change event into an observable that first emits a current id. StartWith's
 * argument is read when this method is called, so a later subscriber still starts with the id from
 * that moment.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Quadrants
{
    public static class CurrentQuadrantServiceExtensions
    {
        public static IObservable<QuadrantId> OnCurrentQuadrantIdChangedAsObservable(this ICurrentQuadrantService service)
        {
            return Observable.FromEvent<CurrentQuadrantIdChangedHandler, QuadrantId>(
                h => id =>
                {
                    h(id);
                },
                h => service.OnCurrentQuadrantIdChanged += h,
                h => service.OnCurrentQuadrantIdChanged -= h
            ).StartWith(service.CurrentQuadrantId);
        }
    }
}
