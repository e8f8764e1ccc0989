/*
 * Wraps a hive's health and destruction events as UniRx observables. The health stream starts with
 * a (Health, Health) pair so a subscriber gets a value right away; the destruction stream emits
 * only on later events.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public static class LocustHiveExtensions
    {
        public static IObservable<(float, float)> OnHealthChangedAsObservable(this ILocustHive hive)
        {
            // The StartWith pair is read when this method runs, not when a subscriber attaches.
            return Observable.FromEvent<HealthChangedHandler, (float, float)>(
                    h => change => h(change),
                    h => hive.OnHealthChanged += h,
                    h => hive.OnHealthChanged -= h)
                .StartWith((hive.Health, hive.Health));
        }

        public static IObservable<(ILocustHive, LocustHiveDestroyReason)> OnDestroyedAsObservable(
            this ILocustHive hive)
        {
            return Observable.FromEvent<HiveDestroyedHandler, (ILocustHive, LocustHiveDestroyReason)>(
                h => (destroyedHive, reason) => h((destroyedHive, reason)),
                h => hive.OnHiveDestroyed += h,
                h => hive.OnHiveDestroyed -= h);
        }
    }
}
