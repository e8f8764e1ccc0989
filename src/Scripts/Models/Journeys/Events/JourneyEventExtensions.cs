/*
 * Wraps the event's OnChanged delegate as an observable that emits the event itself on each
 * change, plus once immediately on subscribe through StartWith; disposing detaches the handler.
 */
using System;
using UnityEngine;
using UniRx;


namespace RALVALOR.Core.Models.Journeys.Events {

    public static class JourneyEventExtensions {

		public static IObservable<IJourneyEvent> OnChangedAsObservable(this IJourneyEvent journeyEvent) {
            return Observable.FromEvent<JourneyEventChangedHandler, IJourneyEvent>(
                h => () => h(journeyEvent),
                h => journeyEvent.OnChanged += h,
                h => journeyEvent.OnChanged -= h)
                .StartWith(journeyEvent);
        }

    }

}
