/*
 * Exposes the ritual's three events as UniRx observables; FromEvent attaches the handler on
 * subscription and detaches it on disposal. Only the change stream starts with the ritual itself,
 * so its subscribers get a value at once, while the concluded and status streams emit only later
 * events.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public static class RitualExtensions
    {
        public static IObservable<IEclipseRitual> OnChangedAsObservable(this IEclipseRitual eclipseRitual)
        {
            return Observable.FromEvent<EclipseRitualChangedHandler, IEclipseRitual>(
                h => () => h(eclipseRitual),
                h => eclipseRitual.OnChanged += h,
                h => eclipseRitual.OnChanged -= h
            ).StartWith(eclipseRitual);
        }

        public static IObservable<IEclipseRitual> OnRitualConcludedAsObservable(this IEclipseRitual eclipseRitual)
        {
            return Observable.FromEvent<EclipseRitualConcludedHandler, IEclipseRitual>(
                h => () => h(eclipseRitual),
                h => eclipseRitual.OnRitualConcluded += h,
                h => eclipseRitual.OnRitualConcluded -= h
            );
        }

        public static IObservable<EclipseRitualStatus> OnRitualStatusChangedAsObservable(this IEclipseRitual eclipseRitual)
        {
            return Observable.FromEvent<EclipseRitualStatusChangedHandler, EclipseRitualStatus>(
                h => s => h(s),
                h => eclipseRitual.OnRitualStatusChanged += h,
                h => eclipseRitual.OnRitualStatusChanged -= h
            );
        }
    }
}
