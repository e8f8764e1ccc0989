/*
 * Runtime sunlight entry that tracks a color and an intensity. Each value has an initialized
 * event, raised on every Initialize, and a changed event, which Update raises only when that value
 * differs. Extension methods turn the four events into observables: the initialized ones begin
 * with the current value, while the changed ones carry only later updates.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    public class SunlightGraphics : GraphicsProfileEntry<SunlightGraphicsData>
    {
        public event ColorChangedHandler OnColorChanged;
        public event ColorChangedHandler OnColorInitialized;
        
        public Color Color { get; private set; }
        
        
        public event IntensityChangedHandler OnIntensityChanged; 
        public event IntensityChangedHandler OnIntensityInitialized; 
        
        public float Intensity { get; private set; }


        public override void Initialize(SunlightGraphicsData data)
        {
            Color = data.color;
            Intensity = data.intensity;
            // Both values are stored before either event fires, so a color handler that reads
            // Intensity already sees the new intensity.
            OnColorInitialized?.Invoke(Color);
            OnIntensityInitialized?.Invoke(Intensity);
        }
        
        public override void Update(SunlightGraphicsData data)
        {
            // Color and intensity are checked separately: going from white at 1 to white at 0.8
            // stores 0.8 and raises only OnIntensityChanged.
            this.UpdateAndEmitEvent(Color, data.color,
                v => Color = v,
                v => OnColorChanged?.Invoke(v)
            );

            // Float equality is exact, so a move from 0.8 to 0.80001 still raises
            // OnIntensityChanged.
            this.UpdateAndEmitEvent(Intensity, data.intensity,
                v => Intensity = v,
                v => OnIntensityChanged?.Invoke(v)
            );
        }
    }

    public static class SunlightGraphicsExtensions
    {
        public static IObservable<Color> OnColorChangedAsObservable(this SunlightGraphics sunlight)
        {
            // Subscribing hooks the event and disposing unhooks it; nothing is replayed, so pair
            // it with OnColorInitializedAsObservable to get a starting value.
            IObservable<Color> fromEvent = Observable.FromEvent<ColorChangedHandler, Color>(
                h => color => h(color),
                h => sunlight.OnColorChanged += h,
                h => sunlight.OnColorChanged -= h
            );
            return fromEvent;
        }
        
        public static IObservable<Color> OnColorInitializedAsObservable(this SunlightGraphics sunlight)
        {
            IObservable<Color> fromEvent = Observable.FromEvent<ColorChangedHandler, Color>(
                h => color => h(color),
                h => sunlight.OnColorInitialized += h,
                h => sunlight.OnColorInitialized -= h
            );

            // The start value is read when this method runs, not on each subscribe.
            return fromEvent.StartWith(sunlight.Color);
        }
        
        public static IObservable<float> OnIntensityChangedAsObservable(this SunlightGraphics sunlight)
        {
            IObservable<float> fromEvent = Observable.FromEvent<IntensityChangedHandler, float>(
                h => intensity => h(intensity),
                h => sunlight.OnIntensityChanged += h,
                h => sunlight.OnIntensityChanged -= h
            );
            return fromEvent;
        }
        
        public static IObservable<float> OnIntensityInitializedAsObservable(this SunlightGraphics sunlight)
        {
            IObservable<float> fromEvent = Observable.FromEvent<IntensityChangedHandler, float>(
                h => intensity => h(intensity),
                h => sunlight.OnIntensityInitialized += h,
                h => sunlight.OnIntensityInitialized -= h
            );

            // As with color, the starting intensity is captured at call time, and each later
            // Initialize adds one more value.
            return fromEvent.StartWith(sunlight.Intensity);
        }
    }
}
