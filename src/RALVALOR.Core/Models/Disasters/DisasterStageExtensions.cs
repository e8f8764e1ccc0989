/*
 * Turns a stage's OnChanged event into an observable that emits the stage itself first and then
 * each changed stage. The handler is attached on subscription and detached when the subscription
 * is disposed.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Disasters
{
    public static class DisasterStageExtensions
    {
        public static IObservable<IDisasterStage> OnChangedAsObservable(this IDisasterStage stage)
            => Observable.FromEvent<DisasterStageModelChangedHandler, IDisasterStage>(h => d => h(d),
                h => stage.OnChanged += h, h => stage.OnChanged -= h).StartWith(stage);
    }
}
