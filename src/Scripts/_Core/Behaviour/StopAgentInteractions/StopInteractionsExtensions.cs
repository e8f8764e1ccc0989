/*
 * Exposes change notifications as an observable that emits the instance itself at once on
 * subscription and then again on each change.
 */
using System;
using UniRx;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    public static class StopInteractionsExtensions
    {
        public static IObservable<IStopInteractions> OnChangedAsObservable(this IStopInteractions stopInteractions)
        {
            // The event carries no arguments, so the handler always passes the same instance it
            // was created for.
            return Observable.FromEvent<StopInteractionsChangedHandler, IStopInteractions>(
                    h => () => h(stopInteractions),
                    h => stopInteractions.OnChanged += h,
                    h => stopInteractions.OnChanged -= h
                )
                .StartWith(stopInteractions);
        }
    }
}
