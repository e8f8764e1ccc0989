/*
 * Gives IRepository over SectorId and SectorDto its own type, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Sectors
{
    public interface ISectorRepository : IRepository<SectorId, SectorDto>
    {
    }
}
