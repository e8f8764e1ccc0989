/*
 * Exposes agent selection events as an observable of Optional agents, with each subscription
 * attaching and later detaching its own handler.
 */
using System;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Agents
{
    public static class SelectedAgentServiceExtensions
    {
        public static IObservable<Optional<Agent>> OnAgentSelectedAsObservable(this ISelectedAgentService service)
        {
            var observable = Observable.FromEvent<AgentSelectedHandler, Optional<Agent>>(
                h => agent => h(agent),
                h => service.OnAgentSelected += h,
                h => service.OnAgentSelected -= h);

            // Whether the current selection is replayed first is decided when this method runs,
            // not when someone subscribes.
            return service.SelectedAgent.IsPresent ? observable.StartWith(service.SelectedAgent) : observable;
        }
    }
}
