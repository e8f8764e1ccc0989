/*
 * Repository of medicine distribution records, with one entry per quadrant id key.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public interface IMedicineEffectRepository : IRepository<QuadrantId, MedicineDistributionsDto>
    {
    }
}
