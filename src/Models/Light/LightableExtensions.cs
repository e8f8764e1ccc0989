/*
 * Exposes a lightable's intensity-changed event as an observable that emits the lightable itself,
 * with no start value, so only later changes are seen.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Light {

    public static class LightableExtensions {

        public static IObservable<ILightable> OnLightChangedAsObservable(this ILightable lightable) {
            return Observable
                .FromEvent<LightIntensityChangedHandler, ILightable>(
                    h => () => h(lightable),
                    h => lightable.OnLightIntensityChanged += h,
                    h => lightable.OnLightIntensityChanged -= h
                );
        }

    }

}
