/*
 * Wraps OnStrengthChanged as an observable that first emits the current strength, then each event
 * that differs from the event before it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    public static class WindGraphicsExtensions
    {
        public static IObservable<float> OnStrengthChangedAsObservable(this WindGraphics windGraphics)
        {
            IObservable<float> fromEvent = Observable.FromEvent<WindStrengthChangedHandler, float>(
                h => change => h(change),
                h => windGraphics.OnStrengthChanged += h,
                h => windGraphics.OnStrengthChanged -= h
            );
            // Strength is read when this method runs, not on subscribe, and is outside the
            // de-duplication, so an equal first event still passes.
            return fromEvent.DistinctUntilChanged().StartWith(windGraphics.Strength);
        }
    }
}
