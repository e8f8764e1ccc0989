/*
 * Returns the medicine collection that belongs to a quadrant.
 */
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    public interface IMedicineCollectionService
    {
        IMedicineCollection GetCollection(QuadrantId quadrantId);
    }
}
