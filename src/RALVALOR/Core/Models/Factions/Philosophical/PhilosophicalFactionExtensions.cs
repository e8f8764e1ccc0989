/*
 * Exposes OnChanged as an observable that emits the faction itself, once right away through
 * StartWith and then on every change, so subscribers read its current properties.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public static class PhilosophicalFactionExtensions
    {
        public static IObservable<IPhilosophicalFaction> OnChangedAsObservable(this IPhilosophicalFaction philosophicalFaction)
        {
            // OnChanged carries no arguments, so the conversion passes the captured faction to
            // each handler.
            return Observable.FromEvent<OnChangedHandler, IPhilosophicalFaction>(h => (() =>
                {
                    h(philosophicalFaction);
                }),
                h => philosophicalFaction.OnChanged += h, h => philosophicalFaction.OnChanged -= h).StartWith(philosophicalFaction);
        }
    }
}
