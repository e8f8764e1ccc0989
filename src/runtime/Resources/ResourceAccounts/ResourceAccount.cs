/*
 * Extension methods that turn a storage's OnChanged event into UniRx observables and format its
 * contents. Each observable subscribes to OnChanged when it is subscribed and unsubscribes when
 * disposed. The variants differ in what they emit: the current amount of one type, the storage
 * itself, or the raw type and value passed with each event.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using UniRx;
using IDto = RALVALOR.Core.Persistence.IDto;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public static class ResourceStorageExtensions
    {
        /// <summary>
        /// Events for other resource types map to false and are filtered out, so only changes to
        /// this type emit, each one re-reading the amount. The StartWith value is read when this
        /// method is called, not when it is subscribed, so a late subscriber first sees that
        /// earlier amount.
        /// </summary>
        public static IObservable<float> OnChangedAsObservable(this IResourceStorage resourceStorage, ResourceType type)
        {
            return Observable.FromEvent<ResourceChangedHandler, bool>(
                    h => (resource, _) => h(resource == type),
                    h => resourceStorage.OnChanged += h,
                    h => resourceStorage.OnChanged -= h)
                .Where(matches => matches)
                .Select(_ => resourceStorage.Amount(type))
                .StartWith(resourceStorage.Amount(type));
        }

        /// <summary>
        /// Emits the storage once at subscription, then again after any change of any type.
        /// </summary>
        public static IObservable<IResourceStorage> OnChangedAsObservable(this IResourceStorage resourceStorage)
        {
            return Observable.FromEvent<ResourceChangedHandler, IResourceStorage>(
                    h => (_, __) => h(resourceStorage),
                    h => resourceStorage.OnChanged += h,
                    h => resourceStorage.OnChanged -= h)
                .StartWith(resourceStorage);
        }

        /// <summary>
        /// Emits the second event argument as given, with no starting value; for ResourceStorage
        /// that is the signed change, except Initialize, which passes the new amount.
        /// </summary>
        public static IObservable<Tuple<ResourceType, float>> OnAmountChangedAsObservable(
            this IResourceStorage resourceStorage)
        {
            return Observable.FromEvent<ResourceChangedHandler, Tuple<ResourceType, float>>(
                h => (resource, amount) => h(Tuple.Create(resource, amount)),
                h => resourceStorage.OnChanged += h,
                h => resourceStorage.OnChanged -= h);
        }

        /// <summary>
        /// Types with a zero amount are left out, and the rest are joined with four spaces, each
        /// formatted by the type's Localize with its amount and the format "0".
        /// </summary>
        public static string Localize(this IResourceStorage resourceStorage)
        {
            return string.Join("    ", resourceStorage.Amounts.Where(pair => pair.Value != 0.0f)
                .Select(pair => pair.Key.Localize(pair.Value, "0")));
        }
    }
}
