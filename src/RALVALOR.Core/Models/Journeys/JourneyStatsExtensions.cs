using System;
using UniRx;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>Provides extensions on <see cref="IJourneyExplorers"/></summary>
    public static class JourneyStatsExtensions
    {
        /// <summary>Returns an <see cref="IObservable{T}"/> emitting whenever the <see cref="IJourneyExplorers.OnChanged"/> is triggered.</summary>
        /// <remarks>Additionally emits immediately with the current journey explorers.</remarks>
        public static IObservable<IJourneyExplorers> OnChangedAsObservable(this IJourneyExplorers explorers) =>
            Observable
                .FromEvent<JourneyExplorersChangedHandler, IJourneyExplorers>(h => () => h(explorers),
                    h => explorers.OnChanged += h, h => explorers.OnChanged -= h).StartWith(explorers);
    }
}
