/*
 * Wraps the OnPanicEnded C# event as a UniRx observable that emits Unit each time a panic ends.
 * Subscribing attaches a handler, and disposing the subscription detaches it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Messages.Events.Types.Riots {
    public static class PanicServiceExtensions {
        public static IObservable<Unit> OnPanicEndedAsObservable(this IPanicService panicService) {
            return Observable.FromEvent<PanicEndedHandler, Unit>(
                handler => () => handler(Unit.Default),
                handler => panicService.OnPanicEnded += handler,
                handler => panicService.OnPanicEnded -= handler
            );
        }
    }
}
