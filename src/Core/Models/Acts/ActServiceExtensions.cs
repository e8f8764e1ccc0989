/*
 * Turns the service's two act events into UniRx observables; subscribing attaches a handler and
 * disposing the subscription detaches it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Acts
{
    public static class ActServiceExtensions
    {
        public static IObservable<ActChange> OnCurrentActChangedAsObservable(this IActService service)
        {
            return Observable
                .FromEvent<CurrentActChangedHandler, ActChange>(h => new CurrentActChangedHandler(actChange => h(actChange)),
                    h => service.OnCurrentActChanged += h,
                    h => service.OnCurrentActChanged -= h);
        }
        
        /// <summary>
        /// OnActChanged fires from both Tick and OnLoaded, so this stream also sees the act
        /// restored after loading.
        /// </summary>
        public static IObservable<IAct> OnCurrentActAsObservable(this IActService service)
        {
            var asObservable = Observable
                .FromEvent<ActChangedHandler, IAct>(h => new ActChangedHandler(actChange => h(actChange)),
                    h => service.OnActChanged += h,
                    h => service.OnActChanged -= h);

            // CurrentAct is read when this method runs, not at subscription time, so the prepended
            // value is the act current at that call.
            if (service.CurrentAct != null)
            {
                asObservable = asObservable.StartWith(service.CurrentAct);
            }

            return asObservable;
        }
    }
}
