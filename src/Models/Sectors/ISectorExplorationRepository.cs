/*
 * Gives IRepository over QuadrantId and SectorExplorationDto its own type, adding no members.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Sectors
{
    public interface ISectorExplorationRepository : IRepository<QuadrantId, SectorExplorationDto>
    {
    }
}
