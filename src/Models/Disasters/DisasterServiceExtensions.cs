/*
 * Wraps the disaster service's C# events as UniRx observables, so subscribing attaches a handler
 * to the service and disposing the subscription detaches it. Each method adapts one event; the
 * state-change stream packs its two arguments into a tuple, and the stage stream can first emit
 * the service's current stage.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Disasters
{
    public static class DisasterServiceExtensions
    {
        public static IObservable<IDisaster> OnDisasterTriggeredAsObservable(this IDisasterService service)
        {
            return Observable
                .FromEvent<DisasterTriggeredHandler, IDisaster>(
                    h => (disaster) => h(disaster),
                    addHandler: h => service.OnDisasterTriggered += h,
                    removeHandler: h => service.OnDisasterTriggered -= h
                );
        }

        public static IObservable<IDisaster> OnDisasterEndedAsObservable(this IDisasterService service)
        {
            return Observable
                .FromEvent<DisasterEndedHandler, IDisaster>(
                    h => (disaster) => h(disaster),
                    addHandler: h => service.OnDisasterEnded += h,
                    removeHandler: h => service.OnDisasterEnded -= h
                );
        }

        public static IObservable<Tuple<DisasterType, bool>> OnDisasterStateChangedAsObservable(this IDisasterService service)
        {
            return Observable
                .FromEvent<DisasterStateChangedHandler, Tuple<DisasterType, bool>>(
                    h => (disaster, active) => h(Tuple.Create(disaster, active)),
                    addHandler: h => service.OnDisasterStateChangedHandler += h,
                    removeHandler: h => service.OnDisasterStateChangedHandler -= h
                );
        }

        public static IObservable<IDisasterStage> OnDisasterStageChangedAsObservable(this IDisasterService service, bool skipCurrent = false)
        {
            var observable = Observable
                .FromEvent<DisasterStageChangedHandler, IDisasterStage>(
                    h => (disaster) => h(disaster),
                    addHandler: h => service.OnDisasterStageChangedHandler += h,
                    removeHandler: h => service.OnDisasterStageChangedHandler -= h
                );

            // Unless skipCurrent is true, a subscriber first receives the present stage and then
            // later changes; with no present stage, only later changes arrive.
            if (!skipCurrent)
            {
                if (service.CurrentStage.IsPresent)
                {
                    // The stage value is read once here, when this method runs, not again on each
                    // subscription.
                    observable = observable.StartWith(service.CurrentStage.Value);
                }
            }

            return observable;
        }
    }
}
