/*
 * Repository of TileDto records whose keys are int arrays, with no members of its own.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tiles
{
    public interface ITileRepository : IRepository<int[], TileDto>
    {
    }
}
