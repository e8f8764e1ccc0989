/*
 * Groups a quadrant's green, yellow and red distributions, resolves a consumption type to one of
 * them, and combines their DTOs with the quadrant id for saving.
 */
using System;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public class MedicineDistributions : IMedicineDistributions
    {
        private readonly QuadrantId _quadrantId;
        private readonly IMedicineDistribution _greenDistribution;
        private readonly IMedicineDistribution _yellowDistribution;
        private readonly IMedicineDistribution _redDistribution;

        public MedicineDistributions(QuadrantId quadrantId, 
            IMedicineDistribution greenDistribution,
            IMedicineDistribution yellowDistribution,
            IMedicineDistribution redDistribution)
        {
            _quadrantId = quadrantId;
            _greenDistribution = greenDistribution;
            _yellowDistribution = yellowDistribution;
            _redDistribution = redDistribution;
        }

        public IMedicineDistribution GetDistribution(MedicineConsumptionType type)
        {
            // Only the three named types map to a distribution; any other value, such as an
            // undefined enum cast, throws ArgumentOutOfRangeException.
            return type switch
            {
                MedicineConsumptionType.Green => _greenDistribution,
                MedicineConsumptionType.Yellow => _yellowDistribution,
                MedicineConsumptionType.Red => _redDistribution,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        public MedicineDistributionsDto ToDto()
        {
            // Each child's ToDto is taken at call time, so the result is a snapshot of all three
            // distributions together.
            return new MedicineDistributionsDto(_quadrantId,
                _greenDistribution.ToDto(), 
                _yellowDistribution.ToDto(), 
                _redDistribution.ToDto());
        }
    }
}
