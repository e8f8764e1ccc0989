/*
 * Wraps the stats service's insane-agents count event as a UniRx observable of the new count. Each
 * subscription attaches its own handler, and disposing it detaches that handler.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Agents
{
    public static class AgentStatsServiceExtensions
    {
        public static IObservable<int> OnInsaneAgentsCountChangedAsObservable(this IAgentStatsService service)
        {
            return Observable.FromEvent<InsaneAgentsCountChangedHandler, int>(
                h => count => h(count),
                h => service.OnInsaneAgentsCountChanged += h,
                h => service.OnInsaneAgentsCountChanged -= h);
        }
    }
}
