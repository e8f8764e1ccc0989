/*
 * Runtime ambient-color entry with two event streams. Initialize always stores the color and
 * raises OnAmbientColorInitialized, while Update raises OnAmbientColorChanged only when the color
 * differs. The extension methods expose each event as an observable, and only the initialized
 * stream begins with the current color.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    public class EnvironmentLightingGraphics : GraphicsProfileEntry<EnvironmentLightingGraphicsData>
    {
        public event AmbientColorChangedHandler OnAmbientColorChanged;
        public event AmbientColorChangedHandler OnAmbientColorInitialized;

        public Color AmbientColor { get; private set; }
        
        public override void Initialize(EnvironmentLightingGraphicsData data)
        {
            AmbientColor = data.ambientColor;
            OnAmbientColorInitialized?.Invoke(AmbientColor);
        }
        
        public override void Update(EnvironmentLightingGraphicsData data)
        {
            // The comparison uses Color.Equals, which checks each component exactly, so any drift
            // in one channel counts as a change.
            this.UpdateAndEmitEvent(AmbientColor, data.ambientColor,
                v => AmbientColor = v,
                v => OnAmbientColorChanged?.Invoke(v)
            );
        }
    }
    

    public static class EnvironmentLightingGraphicsExtensions
    {
        public static IObservable<Color> OnAmbientColorChangedAsObservable(this EnvironmentLightingGraphics graphics)
        {
            // Subscribing attaches a handler to the event and disposing the subscription detaches
            // it; no current value is replayed.
            IObservable<Color> fromEvent = Observable.FromEvent<AmbientColorChangedHandler, Color>(
                h => color => h(color),
                h => graphics.OnAmbientColorChanged += h,
                h => graphics.OnAmbientColorChanged -= h
            );
            return fromEvent;
        }
        
        public static IObservable<Color> OnAmbientColorInitializedAsObservable(this EnvironmentLightingGraphics graphics)
        {
            IObservable<Color> fromEvent = Observable.FromEvent<AmbientColorChangedHandler, Color>(
                h => color => h(color),
                h => graphics.OnAmbientColorInitialized += h,
                h => graphics.OnAmbientColorInitialized -= h
            );

            // The starting color is read when this method is called, so an observable built early
            // replays the color from that moment, not from subscribe time.
            return fromEvent.StartWith(graphics.AmbientColor);
        }
    }
}
