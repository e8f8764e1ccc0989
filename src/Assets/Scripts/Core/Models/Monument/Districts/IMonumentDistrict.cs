/*
 * One monument district, centered at a position with a radius, that takes deliveries of a single
 * resource type. It tracks delivered resources, progress and placed constructs, and registers
 * builders and workers through AgentRegistration. A placed construct, a progress change and a
 * delivery each raise their own event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Monument.Districts.BuilderRegistration;
using RALVALOR.Core.Models.Monument.Districts.Constructs;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Monument.Districts
{
    /// <summary>
    /// Handler signatures for the district events: the construct that was placed, the new progress
    /// value, and the amount delivered.
    /// </summary>
    public delegate void ConstructPlacedHandler(MonumentDistrictConstruct construct);
    public delegate void ProgressChangedHandler(float progress);
    public delegate void ResourcesDeliveredHandler(float amount);

    public interface IMonumentDistrict
    {
        event ConstructPlacedHandler OnConstructPlaced;
        event ProgressChangedHandler OnProgressChanged;
        event ResourcesDeliveredHandler OnResourcesDelivered;
        
        Position Center { get; }
        MonumentDistrictType DistrictType { get; }
        ResourceType ResourceType { get; }
        void DeliverResource(float amount);

        /// <summary>
        /// Upper limit reported for deliveries; DeliverResource itself takes any float amount.
        /// </summary>
        float MaxAvailableResourcesToDeliver { get; }
        int Radius { get; }

        float IncrementalProgress { get; }
        float Progress { get; }
        float DeliveredResources { get; }
        IEnumerable<MonumentDistrictConstruct> Constructs { get; }
        IDistrictAgentRegistration AgentRegistration { get; }
        MonumentDistrictDto ToDto();
    }
}
