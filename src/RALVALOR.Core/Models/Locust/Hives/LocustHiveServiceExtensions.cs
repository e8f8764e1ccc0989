/*
 * Turns the hive service's spawn and destroy events into UniRx observables and builds a hive-count
 * stream from both.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public static class LocustHiveServiceExtensions
    {
        public static IObservable<ILocustHive> OnHiveSpawnedAsObservable(this ILocustHiveService service) =>
            Observable.FromEvent<HiveSpawnedHandler, ILocustHive>(
                h => hive => h(hive),
                h => service.OnHiveSpawned += h,
                h => service.OnHiveSpawned -= h);

        public static IObservable<(ILocustHive, LocustHiveDestroyReason)> OnAnyHiveDestroyedAsObservable(
            this ILocustHiveService service) =>
            Observable.FromEvent<AnyHiveDestroyedHandler, (ILocustHive, LocustHiveDestroyReason)>(
                h => (hive, reason) => h((hive, reason)),
                h => service.OnAnyHiveDestroyed += h,
                h => service.OnAnyHiveDestroyed -= h);

        /// <summary>
        /// Each spawn or destruction maps to the service's HiveCount as read at that moment;
        /// StartWith adds the count read when this method is called, so subscribers get a first
        /// value at once.
        /// </summary>
        public static IObservable<int> OnCountChangedAsObservable(this ILocustHiveService service) =>
            service.OnHiveSpawnedAsObservable().Merge(
                service.OnAnyHiveDestroyedAsObservable().Select(tuple => tuple.Item1)
            ).Select(_ => service.HiveCount).StartWith(service.HiveCount);
    }
}
