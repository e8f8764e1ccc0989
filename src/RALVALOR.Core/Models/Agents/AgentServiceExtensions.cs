/*
 * Turns the agent service's C# events and its collection of alive agents into UniRx observables,
 * so callers subscribe and dispose instead of adding and removing handlers. The event-based ones
 * use Observable.FromEvent: each subscription attaches its own handler to the service's event, and
 * disposing it detaches that handler. The last two map each alive agent to a stream of its own
 * changes, tagged with that agent, and hand that mapping to the Observe helper.
 */
using System;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Agents
{
    public static class AgentServiceExtensions
    {
        public static IObservable<Agent> OnAgentSpawnedAsObservable(this IAgentService service)
        {
            // The first lambda adapts the UniRx callback to the service's delegate type, and the
            // other two attach and detach it. Nothing is attached to the service until someone
            // subscribes.
            return Observable.FromEvent<AgentSpawnedHandler, Agent>(
                h => agent => h(agent),
                h => service.OnAgentSpawned += h,
                h => service.OnAgentSpawned -= h);
        }

        public static IObservable<Tuple<Agent, DisappearingReason>> OnAgentDisappearedAsObservable(this IAgentService service)
        {
            // The reason is packed with the agent into one Tuple because an observable carries a
            // single value per emission.
            return Observable.FromEvent<AgentDisappearedHandler, Tuple<Agent, DisappearingReason>>(
                h => (agent, reason) => h(Tuple.Create(agent, reason)),
                h => service.OnAgentDisappeared += h,
                h => service.OnAgentDisappeared -= h);
        }

        public static IObservable<Tuple<Agent, ReappearingReason>> OnAgentReappearedAsObservable(this IAgentService service)
        {
            return Observable.FromEvent<AgentReappearedHandler, Tuple<Agent, ReappearingReason>>(
                h => (agent, reason) => h(Tuple.Create(agent, reason)),
                h => service.OnAgentReappeared += h,
                h => service.OnAgentReappeared -= h);
        }

        public static IObservable<Agent> OnAgentBecameInsaneAsObservable(this IAgentService service)
        {
            return Observable.FromEvent<AgentBecameInsaneHandler, Agent>(
                h => agent => h(agent),
                h => service.OnAgentBecameInsane += h,
                h => service.OnAgentBecameInsane -= h);
        }

        // The number of alive agents, whenever it changes.
        public static IObservable<int> OnAgentCountChangedAsObservable(this IAgentService service)
        {
            return service.AliveAgents.ObserveCountChanged(skipInitialValue: true);
        }

        public static IObservable<Agent> OnAgentQuadrantIdChangedAsObservable(this IAgentService service)
        {
            // Each emission is the agent whose quadrant changed; Select drops the change's own
            // payload.
            return service.AliveAgents.Observe(agent => agent.OnCurrentQuadrantChangedAsObservable().Select(_ => agent));
        }

        public static IObservable<Tuple<Agent, Movement>> OnAgentMovedWithoutCurrentAsObservable(this IAgentService service)
        {
            // Each movement is paired with the agent that made it.
            return service.AliveAgents.Observe(agent => agent.OnMovedAsObservable().Select(movement => Tuple.Create(agent, movement)));
        }
    }
}
