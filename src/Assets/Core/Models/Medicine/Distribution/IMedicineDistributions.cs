/*
 * Per-quadrant lookup that returns the single medicine distribution handling a given consumption
 * type.
 */
using RALVALOR.Core.Models.Medicine.Effects;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public interface IMedicineDistributions
    {
        IMedicineDistribution GetDistribution(MedicineConsumptionType type);
    }
}
