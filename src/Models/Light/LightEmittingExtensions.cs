/*
 * Wraps a light emitter's events as UniRx observables that attach the handler on subscribe and
 * detach it on dispose. Most of these streams emit the emitter itself and begin with it, so a new
 * subscriber sees the current state at once instead of waiting for the next event.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Light {

    public static class LightEmittingExtensions {

        public static IObservable<ILightEmitting> OnChangedAsObservable(this ILightEmitting lightEmitting) {
            return Observable
                .FromEvent<LightEmittingChangedHandler, ILightEmitting>(
                    h => () => h(lightEmitting),
                    h => lightEmitting.OnChanged += h,
                    h => lightEmitting.OnChanged -= h
                )
                .StartWith(lightEmitting);
        }

        /// <summary>
        /// This uses the same event and start value as OnChangedAsObservable, so it emits on every
        /// OnChanged, not only when the radius changes.
        /// </summary>
        public static IObservable<ILightEmitting> OnRadiusChangedAsObservable(this ILightEmitting lightEmitting) {
            return Observable
                .FromEvent<LightEmittingChangedHandler, ILightEmitting>(
                    h => () => h(lightEmitting),
                    h => lightEmitting.OnChanged += h,
                    h => lightEmitting.OnChanged -= h
                )
                .StartWith(lightEmitting);
        }

        public static IObservable<int> OnEffectiveRadiusChangedAsObservable(this ILightEmitting lightEmitting) {
            // This event stream has no start value and reads EffectiveRadius at the moment each
            // OnChanged fires.
            var onRadiusChanged = Observable
                .FromEvent<LightEmittingChangedHandler, int>(
                    h => () => h(lightEmitting.EffectiveRadius),
                    h => lightEmitting.OnChanged += h,
                    h => lightEmitting.OnChanged -= h
                );
            // Merging adds an emission of the effective radius on every activatable change, so
            // subscribers get one value per event from either source; repeated equal values are
            // not filtered out.
            return Observable.Merge(
                onRadiusChanged,
                lightEmitting.Activatable.OnChangedAsObservable().Select(_ => lightEmitting.EffectiveRadius)
            );
        }

        public static IObservable<bool> OnActiveChangedAsObservable(this ILightEmitting lightEmitting) {
            return lightEmitting.Activatable.OnChangedAsObservable();
        }

        /// <summary>
        /// The consumed amount is passed through with no start value, so only consumption after
        /// subscribing is reported.
        /// </summary>
        public static IObservable<float> OnWoodConsumedAsObservable(this ILightEmitting lightEmitting) {
            return Observable
                .FromEvent<WoodConsumedHandler, float>(
                    h => amount => h(amount),
                    h => lightEmitting.OnWoodConsumed += h,
                    h => lightEmitting.OnWoodConsumed -= h
                );
        }

        public static IObservable<ILightEmitting> OnModifiersChangedAsObservable(this ILightEmitting lightEmitting) {
            return Observable
                .FromEvent<ModifiersChangedHandler, ILightEmitting>(
                    h => () => h(lightEmitting),
                    h => lightEmitting.OnModifiersChanged += h,
                    h => lightEmitting.OnModifiersChanged -= h
                )
                .StartWith(lightEmitting);
        }

    }

}
