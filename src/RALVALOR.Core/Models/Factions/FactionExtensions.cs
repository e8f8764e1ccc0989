/*
 * Wraps the three IFaction change events as UniRx observables that first emit the current value
 * and then each later change. Subscribing attaches a handler to the event, and disposing the
 * subscription detaches it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Factions
{
    public static class FactionExtensions
    {
        /// <summary>
        /// The StartWith argument is read when this method is called, not when someone subscribes,
        /// so a stored observable replays the size from creation time.
        /// </summary>
        public static IObservable<int> OnSizeChangedAsObservable(this IFaction faction)
        {
            return Observable.FromEvent<SizeChangedHandler, int>(h => (size =>
                {
                    h(size);
                }),
                h => faction.OnSizeChanged += h, h => faction.OnSizeChanged -= h).StartWith(faction.Size);
        }

        public static IObservable<float> OnStrengthChangedAsObservable(this IFaction faction)
        {
            return Observable.FromEvent<StrengthChangedHandler, float>(h => (weight =>
                {
                    h(weight);
                }),
                h => faction.OnStrengthChanged += h, h => faction.OnStrengthChanged -= h).StartWith(faction.Strength);
        }

        public static IObservable<FactionStatus> OnStatusChangedAsObservable(this IFaction faction)
        {
            return Observable.FromEvent<StatusChangedHandler, FactionStatus>(h => (status =>
                {
                    h(status);
                }),
                h => faction.OnStatusChanged += h, h => faction.OnStatusChanged -= h).StartWith(faction.Status);
        }
    }
}
