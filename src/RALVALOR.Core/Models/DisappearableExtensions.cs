/*
 * Wraps an IDisappearable's disappear and reappear events as one-shot UniRx streams that pair the
 * entity with the reason. Each stream attaches its handler on subscribe, emits only the first
 * event, then completes and detaches through First().
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class DisappearableExtensions
    {
        public static IObservable<Tuple<T, DisappearingReason>> OnDisappearedAsObservable<T>(this T entity) where T : IDisappearable
        {
            return Observable
                .FromEvent<DisappearedHandler, Tuple<T, DisappearingReason>>(
                    h => reason =>
                    {
                        // The conversion closes over entity, so subscribers learn which entity
                        // vanished even though the event carries only the reason.
                        h(Tuple.Create(entity, reason));
                    }, h => entity.OnDisappeared += h, h => entity.OnDisappeared -= h).First();
        }

        public static IObservable<Tuple<T, ReappearingReason>> OnReappearedAsObservable<T>(this T entity) where T : IDisappearable
        {
            return Observable.FromEvent<ReappearedHandler, Tuple<T, ReappearingReason>>(
                h => reason => { h(Tuple.Create(entity, reason)); }, h => entity.OnReappeared += h,
                h => entity.OnReappeared -= h).First();
        }
    }
}
