/*
 * Macro tile DTO repository whose first type argument is an int array; it adds no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.MacroTiles
{
    public interface IMacroTileRepository : IRepository<int[], MacroTileDto>
    {
    }
}
