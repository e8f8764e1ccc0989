/*
 * Wraps an agent's faction joined and left events as UniRx observables. FromEvent attaches the
 * handler when a subscriber subscribes and detaches it when the subscription is disposed. The
 * first lambda adapts UniRx's Action<IFaction> to the project's delegate type, and agent.Factions
 * is read each time a handler is added or removed.
 */
using System;
using RALVALOR.Core.Models.Factions;
using UniRx;

namespace RALVALOR.Core.Models.Agents.Factions
{
    public static class AgentFactionsExtensions
    {
        public static IObservable<IFaction> OnFactionJoinedAsObservable(this Agent agent) 
            => Observable
                .FromEvent<FactionJoinedHandler, IFaction>(
                    h => faction => h.Invoke(faction),
                    h => agent.Factions.OnFactionJoined += h,
                    h => agent.Factions.OnFactionJoined -= h);
        
        public static IObservable<IFaction> OnFactionLeftAsObservable(this Agent agent) 
            => Observable
                .FromEvent<FactionLeftHandler, IFaction>(
                    h => faction => h.Invoke(faction),
                    h => agent.Factions.OnFactionLeft += h,
                    h => agent.Factions.OnFactionLeft -= h);
    }
}
