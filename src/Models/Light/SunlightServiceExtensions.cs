/*
 * Turns the sunlight service's time-of-day and intensity events into observables that detach their
 * handlers on dispose.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Light {

    public static class SunlightServiceExtensions {

        public static IObservable<TimeOfDay> OnTimeOfDayChangedAsObservable(this ISunlightService service) {
            // StartWith reads TimeOfDay when this method runs, not at subscription, so a late
            // subscriber first receives that earlier value.
            return Observable
                .FromEvent<TimeOfDayChangedHandler, TimeOfDay>(
                    h => timeOfDay => h(timeOfDay),
                    h => service.OnTimeOfDayChanged += h,
                    h => service.OnTimeOfDayChanged -= h
                )
                .StartWith(service.TimeOfDay);
        }

        public static IObservable<int> OnSunLightIntensityChangedAsObservable(this ISunlightService service) {
            // Same pattern: the first emission is LightIntensity as read when this method ran,
            // followed by the value carried by each event.
            return Observable
                .FromEvent<SunLightIntensityChangedHandler, int>(
                    h => intensity => h(intensity),
                    h => service.OnLightIntensityChanged += h,
                    h => service.OnLightIntensityChanged -= h
                )
                .StartWith(service.LightIntensity);
        }

    }

}
