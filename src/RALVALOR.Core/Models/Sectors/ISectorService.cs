/*
 * Looks up sectors by quadrant and index, by position, or as all sectors of a quadrant.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Sectors
{
    public interface ISectorService
    {
        Sector GetSector(QuadrantId quadrantId, int index);

        IEnumerable<Sector> GetSectors(QuadrantId quadrantId);

        Sector GetSector(Position position);
    }
}
