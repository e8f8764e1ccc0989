using System;
using System.Linq;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options;
using UniRx;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>Provides extensions on <see cref="IJourney"/>.</summary>
    public static class JourneyExtensions
    {
        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever <see cref="IJourney.OnChanged"/> is triggered.</summary>
        /// <remarks>Additionally emits immediately with the current journey.</remarks>
        public static IObservable<IJourney> OnChangedAsObservable(this IJourney journey) =>
            Observable
                .FromEvent<JourneyChangedHandler, IJourney>(h => () => h(journey), h => journey.OnChanged += h,
                    h => journey.OnChanged -= h)
                .StartWith(journey);

        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever <see cref="IJourney.OnStatusChanged"/> is triggered.</summary>
        public static IObservable<JourneyStatus> OnStatusChangedAsObservable(this IJourney journey) =>
            Observable.FromEvent<JourneyStatusChangedHandler, JourneyStatus>(h => s => h(s),
                h => journey.OnStatusChanged += h, h => journey.OnStatusChanged -= h);

        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever <see cref="IJourney.OnEventTriggered"/> is triggered.</summary>
        public static IObservable<IJourneyEvent> OnEventTriggeredAsObservable(this IJourney journey) =>
            Observable.FromEvent<JourneyEventTriggeredHandler, IJourneyEvent>(h => e => h(e),
                h => journey.OnEventTriggered += h, h => journey.OnEventTriggered -= h);

        /// <summary>Returns an <see cref="IObservable{T}"/> event which emits <see cref="Unit.Default"/> when the option status of any event changes.</summary>
        public static IObservable<Unit> OnEventStatusChangedAsObservable(this IJourney journey) =>
            journey.OnChangedAsObservable().Select(_ => Unit.Default);

        /// <summary>Returns an <see cref="IObservable{T}"/> event which emits <c>true</c> when <see cref="IJourney.CanBeStarted"/> is <c>true</c>.</summary>
        public static IObservable<bool> OnCanBeStartedAsObservable(this IJourney journey) =>
            journey.Explorers.Registration.OnChangedAsObservable().Select(_ => journey.CanBeStarted)
                .StartWith(journey.CanBeStarted);
    }
}
