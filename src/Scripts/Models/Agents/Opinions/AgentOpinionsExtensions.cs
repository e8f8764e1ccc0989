/*
 * Turns an opinions object's OnOpinionsChanged event into an observable that emits the object
 * itself. StartWith adds one immediate emission on subscribe, so subscribers get the current state
 * without waiting for a change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public static class AgentOpinionsExtensions
    {
        public static IObservable<IAgentOpinions> OnOpinionsChangedAsObservable(this IAgentOpinions agentOpinions) 
            => Observable
                .FromEvent<OpinionsChangedHandler, IAgentOpinions>(
                    h => () => h.Invoke(agentOpinions),
                    h => agentOpinions.OnOpinionsChanged += h,
                    h => agentOpinions.OnOpinionsChanged -= h)
                .StartWith(agentOpinions);
    }
}
