/*
 * Turns OnActivity into a stream of activity values, opened with CurrentActivity when one exists.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class ActivityPerformerExtensions
    {
        public static IObservable<T> OnActivityAsObservable<T>(this IActivityPerformer<T> activityPerformer)
            where T : struct
        {
            var observable = Observable.FromEvent<ActivityPerformedHandler<T>, T>(
                h => activity => h(activity),
                h => activityPerformer.OnActivity += h,
                h => activityPerformer.OnActivity -= h);

            // CurrentActivity is checked once, when this method runs; if it is null then,
            // subscribers get only later events.
            return activityPerformer.CurrentActivity.HasValue
                ? observable.StartWith(activityPerformer.CurrentActivity.Value)
                : observable;
        }
    }
}
