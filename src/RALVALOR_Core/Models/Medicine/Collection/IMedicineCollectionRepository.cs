/*
 * Repository of medicine collection records, keyed by the quadrant they belong to.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    public interface IMedicineCollectionRepository : IRepository<QuadrantId, MedicineCollectionDto>
    {
    }
}
