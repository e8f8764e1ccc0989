using System;
using UniRx;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>Provides extensions on <see cref="ISelectedJourneyService"/></summary>
    public static class SelectedJourneyServiceExtensions
    {
        /// <summary>Emits whenever <see cref="ISelectedJourneyService.OnJourneySelectedChanged"/> is triggered.</summary>
        /// <remarks>Will emit immediately in the case of the presence of a currently selected journey.</remarks>
        public static IObservable<IJourney> OnJourneySelectedAsObservable(this ISelectedJourneyService service)
        {
            var observable = Observable.FromEvent<JourneySelectedHandler, IJourney>(h => j => h(j),
                h => service.OnJourneySelectedChanged += h, h => service.OnJourneySelectedChanged -= h);

            return service.SelectedJourney.IsPresent ? observable.StartWith(service.SelectedJourney.Value) : observable;
        }
    }
}
