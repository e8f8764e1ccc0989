/*
 * Describes deductions that take one resource type from one quadrant over time, and the ticked
 * service that registers and finds them. A deduction is registered either as an absolute total or
 * as a fraction, and both kinds are spread over a tick count. Each entry then answers, for a given
 * round, whether to deduct and whether to be dropped. OnChanged names the affected quadrant and
 * resource type.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public delegate void ResourceDeductionOverTimeChangedHandler(QuadrantId quadrantId, ResourceType resourceType);

    public enum ResourceDeductionReason
    {
        /// <summary>
        /// The only reason is explicitly 1, so default(ResourceDeductionReason), which is 0, names
        /// no member.
        /// </summary>
        LocustWave = 1,
    }
    
    /// <summary>
    /// Instances are serialized. Hence, make sure to only modify it in ways that preserve backwards compatibility
    /// </summary>
    public interface IResourceDeductionOverTime
    {
        ResourceDeductionReason Reason { get; }
        QuadrantId QuadrantId { get; }
        ResourceType ResourceType { get; }

        float TotalDeduction { get; }
        
        float DeductionPerHour { get; }
        float DeductionPerTick { get; }

        /// <summary>
        /// ShouldDeduct and ShouldBeRemoved both take the round as an int parameter, so the caller
        /// supplies the current round.
        /// </summary>
        bool ShouldDeduct(int round);
        
        bool ShouldBeRemoved(int round);
       
        ResourceDeductionOverTimeDto ToDto();
        
    }

    public interface IResourceDeductionOverTimeService : Time.ITickable
    {
        event ResourceDeductionOverTimeChangedHandler OnChanged;
        void AddDeduction(ResourceDeductionReason reason, QuadrantId quadrantId, ResourceType resourceType, float totalDeduction, int deductionTimeInTicks);
        /// <summary>
        /// Same shape as AddDeduction, but with a fraction in place of an absolute total; both
        /// spread over deductionTimeInTicks.
        /// </summary>
        void AddRelativeDeduction(ResourceDeductionReason reason, QuadrantId quadrantId, ResourceType resourceType, float fraction, int deductionTimeInTicks);
        /// <summary>
        /// Returns the entries for one quadrant and resource type pair as an IList.
        /// </summary>
        IList<IResourceDeductionOverTime> FindAll(QuadrantId quadrantId, ResourceType resourceType);
        
    }
}
