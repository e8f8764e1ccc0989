/*
 * Exposes the perk service's events as UniRx observables for general changes, the active state of
 * one perk type, and agent perks added or removed. Each observable attaches its handler to the
 * service event when subscribed and detaches it on disposal. Handler arguments become Unit or
 * tuples.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Perks.Services
{
    public static class PerkServiceExtensions
    {
        public static IObservable<Unit> OnChangesAsObservable(this IPerkService service)
        {
            // StartWith sends one Unit at once, so a subscriber can build its first view without
            // waiting for a change.
            return Observable.FromEvent<PerksChangedHandler, Unit>(
                    h => (() => { h(Unit.Default); }),
                    h => service.OnChanged += h,
                    h => service.OnChanged -= h)
                .StartWith(Unit.Default);
        }

        public static IObservable<bool> OnStateChangedAsObservable(this IPerkService service, Definitions.PerkType perkType)
        {
            // Sends the type's current IsActive first, then the flag from each state event for
            // that type. Example: subscribing while the type is inactive gives false, and a later
            // activation event gives true. Events for other types are filtered out.
            return service.OnStateChangedAsObservable().Where(tuple => tuple.Item1 == perkType).Select(tuple => tuple.Item2).StartWith(service.IsActive(perkType));

        }

        public static IObservable<Tuple<int, Definitions.PerkType>> OnAgentPerkAddedAsObservable(
            this IPerkService service)
        {
            // Has no StartWith, so only additions made after subscribing are sent.
            return Observable.FromEvent<AgentPerkAddedHandler, Tuple<int, Definitions.PerkType>>(
                h => ((agentId, perkType) => { h(Tuple.Create(agentId, perkType)); }),
                h => service.OnAgentPerkAdded += h,
                h => service.OnAgentPerkAdded -= h);
        }

        public static IObservable<Tuple<int, Definitions.PerkType>> OnAgentPerkRemovedAsObservable(
            this IPerkService service)
        {
            return Observable.FromEvent<AgentPerkRemovedHandler, Tuple<int, Definitions.PerkType>>(
                h => ((agentId, perkType) =>
                {
                    h(Tuple.Create(agentId, perkType));
                }),
                h => service.OnAgentPerkRemoved += h,
                h => service.OnAgentPerkRemoved -= h);
        }

        /// <summary>
        /// Shared source for the per-type overload above; each subscription attaches its own
        /// handler to OnStateChanged.
        /// </summary>
        private static IObservable<Tuple<Definitions.PerkType, bool>> OnStateChangedAsObservable(
            this IPerkService service)
        {
            return Observable.FromEvent<PerkStateChangedHandler, Tuple<Definitions.PerkType, bool>>(
                h => ((perkType, active) =>
                {
                    h(Tuple.Create(perkType, active));
                }),
                h => service.OnStateChanged += h,
                h => service.OnStateChanged -= h);
        }
    }
}
