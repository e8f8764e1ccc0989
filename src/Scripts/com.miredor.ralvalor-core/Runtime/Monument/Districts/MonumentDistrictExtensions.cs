/*
 * Exposes IMonumentDistrict events as UniRx observables, with each subscription adding its own
 * handler and removing it on dispose. The construct and delivery streams pass event values
 * straight through and have no starting value. The two progress streams ignore the event payload,
 * re-read the district's property, suppress repeats, and start with the value read when the method
 * is called.
 */
using System;
using RALVALOR.Core.Models.Monument.Districts.Constructs;
using UniRx;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public static class MonumentDistrictExtensions
    {
        /// <summary>
        /// Emits only constructs placed after subscribing, not those already in Constructs,
        /// including ones restored by FromDto.
        /// </summary>
        public static IObservable<MonumentDistrictConstruct> OnConstructPlacedAsObservable(
            this IMonumentDistrict monumentDistrict)
        {
            return Observable.FromEvent<ConstructPlacedHandler, MonumentDistrictConstruct>(
                handler => construct => handler(construct),
                handler => monumentDistrict.OnConstructPlaced += handler,
                handler => monumentDistrict.OnConstructPlaced -= handler);
        }

        /// <summary>
        /// The event fires on every delivery, so DistinctUntilChanged keeps only step changes.
        /// Example with steps of 0.25: deliveries moving progress from 0.30 to 0.45 emit nothing,
        /// and reaching 0.50 emits 0.5.
        /// </summary>
        public static IObservable<float> OnIncrementalProgressChangedAsObservable(this IMonumentDistrict monumentDistrict)
        {
            return Observable.FromEvent<ProgressChangedHandler, float>(
                    handler => progress => handler(progress),
                    handler => monumentDistrict.OnProgressChanged += handler,
                    handler => monumentDistrict.OnProgressChanged -= handler)
                .Select(_ => monumentDistrict.IncrementalProgress)
                .DistinctUntilChanged()
                .StartWith(monumentDistrict.IncrementalProgress);
        }

        /// <summary>
        /// Uses OnProgressChanged only as a trigger and emits the raw Progress fraction. Each
        /// delivery that moves the total emits once, and a zero delivery emits nothing.
        /// </summary>
        public static IObservable<float> OnProgressChangedAsObservable(this IMonumentDistrict monumentDistrict)
        {
            return Observable.FromEvent<ProgressChangedHandler, float>(
                    handler => progress => handler(progress),
                    handler => monumentDistrict.OnProgressChanged += handler,
                    handler => monumentDistrict.OnProgressChanged -= handler)
                .Select(_ => monumentDistrict.Progress)
                .DistinctUntilChanged()
                .StartWith(monumentDistrict.Progress);
        }

        /// <summary>
        /// Emits the running total after each delivery, not the delivered amount, although the
        /// lambda parameter is named amount.
        /// </summary>
        public static IObservable<float> OnResourcesDeliveredAsObservable(this IMonumentDistrict monumentDistrict)
        {
            return Observable.FromEvent<ResourcesDeliveredHandler, float>(
                handler => amount => handler(amount),
                handler => monumentDistrict.OnResourcesDelivered += handler,
                handler => monumentDistrict.OnResourcesDelivered -= handler);
        }
    }
}
