/*
 * Repository of quadrant records, keyed by quadrant id.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Quadrants
{
    public interface IQuadrantRepository : IRepository<QuadrantId, QuadrantDto>
    {
    }
}
