/*
 * Turns the two weight events of VolumesGraphics into observables: the changed stream carries only
 * later updates, while the initialized stream first emits the weight read when the method is
 * called.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public static class VolumesGraphicsExtensions
    {
        public static IObservable<float> OnVolumeChangedAsObservable(this VolumesGraphics graphics)
        {
            // Each subscription adds its own handler to OnIntensityChanged and removes it on
            // dispose.
            IObservable<float> fromEvent = Observable.FromEvent<VolumeChangedHandler, float>(
                h => (change) => h(change),
                h => graphics.OnIntensityChanged += h,
                h => graphics.OnIntensityChanged -= h
            );

            return fromEvent;
        }
        
        public static IObservable<float> OnVolumeInitializedAsObservable(this VolumesGraphics graphics)
        {
            IObservable<float> fromEvent = Observable.FromEvent<VolumeChangedHandler, float>(
                h => (change) => h(change),
                h => graphics.OnIntensityInitialized += h,
                h => graphics.OnIntensityInitialized -= h
            );

            return fromEvent.StartWith(graphics.Weight);
        }
    }
}
