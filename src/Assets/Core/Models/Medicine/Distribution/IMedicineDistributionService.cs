/*
 * Contract for reaching medicine distributions, either as one flat list or grouped per quadrant
 * through GetDistributions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public interface IMedicineDistributionService
    {
        IList<IMedicineDistribution> Distributions { get; }
        IMedicineDistributions GetDistributions(QuadrantId quadrantId);
    }
}
