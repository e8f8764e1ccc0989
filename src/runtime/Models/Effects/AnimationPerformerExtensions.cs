/*
 * Turns OnAnimation into a stream of animation values; unlike the activity stream it emits no
 * initial value, so subscribers only see animations raised after subscribing.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class AnimationPerformerExtensions
    {
        public static IObservable<T> OnAnimationAsObservable<T>(this IAnimationPerformer<T> performer)
            where T : struct
        {
            return Observable.FromEvent<AnimationPerformedHandler<T>, T>(
                h => animation => h(animation),
                h => performer.OnAnimation += h,
                h => performer.OnAnimation -= h);
        }
    }
}
