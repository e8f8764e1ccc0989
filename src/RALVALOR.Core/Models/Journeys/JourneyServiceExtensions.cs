using System;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>Provides extensions on <see cref="IJourneyService"/></summary>
    public static class JourneyServiceExtensions
    {
        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever <see cref="JourneyExtensions.OnStatusChangedAsObservable"/> is triggered on any journey.</summary>
        public static IObservable<IJourney> OnJourneyStatusChangedAsObservable(this IJourneyService service) =>
            service.Journeys.Observe(journey => journey.OnStatusChangedAsObservable().Select(_ => journey));

        /// <summary>Emits whenever any <see cref="IJourney"/>'s <see cref="IJourney.OnEventTriggered"/> is triggered.</summary>
        public static IObservable<IJourneyEvent> OnJourneyEventTriggeredAsObservable(this IJourneyService service) =>
            service.Journeys.Observe(journey => journey.OnEventTriggeredAsObservable());

        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever <see cref="IJourneyService.OnJourneyExplorerDied"/> is triggered.</summary>
        public static IObservable<Agent> OnJourneyExplorerDiedAsObservable(this IJourneyService service) =>
            Observable.FromEvent<JourneyExplorerDiedHandler, Agent>(h => agent => h(agent),
                h => service.OnJourneyExplorerDied += h, h => service.OnJourneyExplorerDied -= h);
    }
}
