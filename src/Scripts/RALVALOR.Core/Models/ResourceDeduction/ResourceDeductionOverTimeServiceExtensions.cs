/*
 * Turns the service's change event into a stream of the deduction list for one quadrant and
 * resource type. Events for other pairs are filtered out. Each matching event emits the result of
 * a fresh FindAll, and the stream starts with the list as it stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UniRx;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public static class ResourceDeductionOverTimeServiceExtensions
    {

        public static IObservable<IList<IResourceDeductionOverTime>> OnChangedAsObservable(
            this IResourceDeductionOverTimeService service, 
            QuadrantId quadrantId, 
            ResourceType resourceType)
        {
            var observable = Observable
                .FromEvent<ResourceDeductionOverTimeChangedHandler,
                    Tuple<QuadrantId, ResourceType>>(h => (q, r) => h(Tuple.Create(q, r)),
                    h => service.OnChanged += h,
                    h => service.OnChanged -= h)
                .Where(tuple => tuple.Item1 == quadrantId && tuple.Item2 == resourceType)
                .Select(_ => service.FindAll(quadrantId, resourceType));
            // The starting list is fetched once, when this method runs, not on each subscribe. If
            // no list existed yet, every subscriber first receives the empty fallback, even if
            // deductions were added before subscribing.
            return observable.StartWith(service.FindAll(quadrantId, resourceType));
        } 

    }
}
