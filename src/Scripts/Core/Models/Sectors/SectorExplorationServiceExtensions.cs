/*
 * Wraps the exploration service's C# events as UniRx observables: subscribing attaches a handler
 * to the event, and disposing the subscription detaches it.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using UniRx;

namespace RALVALOR.Core.Models.Sectors
{
    public static class SectorExplorationServiceExtensions
    {
        public static IObservable<SectorExplorationResult> OnSectorExploredAsObservable(this ISectorExplorationService service)
        {
            return Observable.FromEvent<SectorExploredHandler, SectorExplorationResult>(
                h => result => h(result),
                h => service.OnSectorExplored += h,
                h => service.OnSectorExplored -= h);
        }
        
        public static IObservable<float> OnExplorationRateChangedAsObservable(this ISectorExplorationService service, QuadrantId quadrantId)
        {
            // Narrows the service-wide rate event to one quadrant and drops the quadrant from each
            // value. It first emits the rate read when this method is called, so a subscriber gets
            // a value before any change happens.
            return Observable.FromEvent<ExplorationRateChangedHandler, (QuadrantId, float)>(
                    h => (q, rate) => h((q, rate)),
                    h => service.OnExplorationRateChanged += h, 
                    h => service.OnExplorationRateChanged -= h)
                .Where(tuple => tuple.Item1 == quadrantId)
                .Select(tuple => tuple.Item2)
                .StartWith(service.GetExplorationRate(quadrantId));
        }
    }
}
