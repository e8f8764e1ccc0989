/*
 * Spreads one resource deduction evenly over a window of ticks after its creation tick, giving
 * per-tick and per-hour rates and round checks for deducting and discarding it.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public class ResourceDeductionOverTime : IResourceDeductionOverTime
    {
        
        private readonly int _id;
        private readonly int _deductionTimeInTicks;
        private readonly int _createdAtTick;

        public ResourceDeductionOverTime(
            int id,
            ResourceDeductionReason reason, 
            QuadrantId quadrantId, 
            ResourceType resourceType, 
            float totalDeduction, 
            int deductionTimeInTicks,
            int createdAtTick)
        {
            _id = id;
            Reason = reason;
            QuadrantId = quadrantId;
            ResourceType = resourceType;
            TotalDeduction = totalDeduction;
            _deductionTimeInTicks = deductionTimeInTicks;
            _createdAtTick = createdAtTick;
        }

        public ResourceDeductionReason Reason { get; }
        public QuadrantId QuadrantId { get; }
        public ResourceType ResourceType { get; }
        public float TotalDeduction { get; }
        /// <summary>
        /// Per-tick share scaled by Tick.TicksPerHour.
        /// </summary>
        public float DeductionPerHour => (TotalDeduction * Tick.TicksPerHour) / _deductionTimeInTicks;
        public float DeductionPerTick => TotalDeduction / _deductionTimeInTicks;

        public bool ShouldDeduct(int round)
        {
            // Created at 10 over 5 ticks, this deducts on rounds 11 through 15, five times, so the
            // per-tick amounts sum to TotalDeduction.
            return _createdAtTick < round && !(round > _createdAtTick + _deductionTimeInTicks);
        }

        public bool ShouldBeRemoved(int round)
        {
            // True from one round after the last deducting round, round 16 in that example, so the
            // final deduction still happens first.
            return _createdAtTick + _deductionTimeInTicks < round;
        }

        public ResourceDeductionOverTimeDto ToDto()
        {
            // Includes the private id, duration and creation tick, matching the constructor's
            // arguments.
            return new ResourceDeductionOverTimeDto(
                _id,
                Reason,
                QuadrantId,
                ResourceType,
                TotalDeduction,
                _deductionTimeInTicks,
                _createdAtTick);
        }

    }
}
