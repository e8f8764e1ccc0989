/*
 * Holds the fog-of-war hidden and explored colors of a graphics profile and tells listeners when
 * they are set. Initialize assigns both colors from the data and raises the separate Initialized
 * events. Update passes each color through UpdateAndEmitEvent with the current value, the new one,
 * a setter and a callback that raises the matching Changed event. The extension class exposes the
 * four events as observables. Only the Initialized ones start with the current color, so a late
 * subscriber still gets a value; the Changed ones emit only later updates.
 */
using System;
using RALVALOR.Core.Util;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Graphics.Profiles.FogOfWar
{
    public class FogOfWarGraphics :
        GraphicsProfileEntry<FogOfWarGraphicsData>
    {
        public UnityEngine.Color HiddenColor { get; private set; }

        public UnityEngine.Color ExploredColor { get; private set; }

        public event HiddenColorChangedHandler OnHiddenColorChanged;
        
        /// <summary>
        /// Raised only from Initialize and kept apart from OnHiddenColorChanged, so listeners can
        /// tell the first assignment from later updates.
        /// </summary>
        public event HiddenColorChangedHandler OnHiddenColorInitialized;
        
        public event ExploredColorChangedHandler OnExploredColorChanged;

        public event ExploredColorChangedHandler OnExploredColorInitialized;

        /// <summary>
        /// The hidden color is assigned and announced before the explored color, so a handler of
        /// OnHiddenColorInitialized still reads the previous ExploredColor.
        /// </summary>
        public override void Initialize(FogOfWarGraphicsData data)
        {
            HiddenColor = data.hiddenColor;
            OnHiddenColorInitialized?.Invoke(HiddenColor);
            
            ExploredColor = data.exploredColor;
            OnExploredColorInitialized?.Invoke(ExploredColor);
        }

        public override void Update(FogOfWarGraphicsData data)
        {
            // Whether to assign and raise the event is decided inside UpdateAndEmitEvent. This
            // method only supplies the old and new colors and the two callbacks.
            this.UpdateAndEmitEvent(
                HiddenColor,
                data.hiddenColor,
                v => HiddenColor = v,
                v => OnHiddenColorChanged?.Invoke(v));
            
            this.UpdateAndEmitEvent(
                ExploredColor,
                data.exploredColor,
                v => ExploredColor = v,
                v => OnExploredColorChanged?.Invoke(v));
        }
    }

    public static class EnvironmentLightingGraphicsExtensions
    {
        public static IObservable<UnityEngine.Color> OnHiddenColorChangedAsObservable(this FogOfWarGraphics graphics)
        {
            return Observable.FromEvent<HiddenColorChangedHandler, UnityEngine.Color>(
                h => color => h(color),
                h => graphics.OnHiddenColorChanged += h,
                h => graphics.OnHiddenColorChanged -= h);
        }
        
        public static IObservable<UnityEngine.Color> OnExploredColorChangedAsObservable(this FogOfWarGraphics graphics)
        {
            return Observable.FromEvent<ExploredColorChangedHandler, UnityEngine.Color>(
                h => color => h(color),
                h => graphics.OnExploredColorChanged += h,
                h => graphics.OnExploredColorChanged -= h);
        }
        
        /// <summary>
        /// StartWith reads HiddenColor when this method is called, not when a subscriber attaches,
        /// so calling it before Initialize emits the default color first.
        /// </summary>
        public static IObservable<UnityEngine.Color> OnHiddenColorInitializedAsObservable(this FogOfWarGraphics graphics)
        {
            return Observable.FromEvent<HiddenColorChangedHandler, UnityEngine.Color>(
                    h => color => h(color),
                    h => graphics.OnHiddenColorInitialized += h,
                    h => graphics.OnHiddenColorInitialized -= h)
                .StartWith(graphics.HiddenColor);
        }
        
        public static IObservable<UnityEngine.Color> OnExploredColorInitializedAsObservable(this FogOfWarGraphics graphics)
        {
            return Observable.FromEvent<ExploredColorChangedHandler, UnityEngine.Color>(
                    h => color => h(color),
                    h => graphics.OnExploredColorInitialized += h,
                    h => graphics.OnExploredColorInitialized -= h)
                .StartWith(graphics.ExploredColor);
        }
    }

    [System.Serializable]
    public class FogOfWarGraphicsData :
        GraphicsProfileDataEntry
    {
        /// <summary>
        /// ColorUsage(false) makes the Unity inspector hide the alpha channel for this color
        /// picker.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.ColorUsage(false)] 
        public UnityEngine.Color hiddenColor;

        [UnityEngine.SerializeField]
        [UnityEngine.ColorUsage(false)]
        public UnityEngine.Color exploredColor;
    }
}
