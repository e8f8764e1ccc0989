/*
 * Wraps the four events of an IRitual as UniRx observables, so callers subscribe and dispose
 * instead of adding and removing handlers by hand. Each method passes Observable.FromEvent three
 * lambdas. The conversion lambda adapts the event's delegate shape to a single observer callback.
 * The other two attach the handler to the given ritual on subscribe and detach it on dispose.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Medicine;
using UniRx;

namespace RALVALOR.Core.Models.Rituals
{
    public static class RitualExtensions
    {
        public static IObservable<IRitual> OnChangedAsObservable(this IRitual ritual)
        {
            // StartWith makes every new subscriber receive the ritual at once, before any change
            // event fires; the other three observables emit only when their event is raised.
            return Observable.FromEvent<RitualChangedHandler, IRitual>(
                h => () => h(ritual),
                h => ritual.OnChanged += h,
                h => ritual.OnChanged -= h
            ).StartWith(ritual);
        }

        public static IObservable<System.Collections.Generic.ISet<Agent>> OnRitualConcludedAsObservable(
            this IRitual ritual)
        {
            return Observable.FromEvent<RitualConcludedHandler, System.Collections.Generic.ISet<Agent>>(
                h => agents => h(agents),
                h => ritual.OnRitualConcluded += h,
                h => ritual.OnRitualConcluded -= h
            );
        }

        public static IObservable<Tuple<MedicineType, int>> OnSpiritualProgressGainedAsObservable(this IRitual ritual)
        {
            // The event's two arguments are packed into one Tuple because an observable carries a
            // single value per notification.
            return Observable.FromEvent<SpiritualProgressGainedHandler, Tuple<MedicineType, int>>(
                h => (s, amount) => h(Tuple.Create(s, amount)),
                h => ritual.OnSpiritualProgressGained += h,
                h => ritual.OnSpiritualProgressGained -= h
            );
        }

        public static IObservable<RitualStatus> OnRitualStatusChangedAsObservable(this IRitual ritual)
        {
            return Observable.FromEvent<RitualStatusChangedHandler, RitualStatus>(
                h => s => h(s),
                h => ritual.OnRitualStatusChanged += h,
                h => ritual.OnRitualStatusChanged -= h
            );
        }
    }
}
