/*
 * Turns the focusing-possible event into an observable of bool values. Subscribing attaches a
 * handler to the event, and disposing the subscription detaches it.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Quadrants.Focusing
{
    public static class QuadrantFocusServiceExtensions
    {
        public static IObservable<bool> OnFocusingPossibleChangedAsObservable(this IQuadrantFocusService quadrantFocusService)
        {
            return Observable.FromEvent<FocusingPossibleChangedHandler, bool>(
                handler => focusingPossible => handler(focusingPossible),
                handler => quadrantFocusService.OnFocusingPossibleChanged += handler,
                handler => quadrantFocusService.OnFocusingPossibleChanged -= handler
            );
        }
    }
}
