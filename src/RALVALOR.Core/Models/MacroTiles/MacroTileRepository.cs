/*
 * Moves macro tile DTOs between the game data's macroTiles list and the repository: Read loads
 * them in, Write replaces the list with all stored DTOs.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.MacroTiles
{
    public class MacroTileRepository : Repository<int[], MacroTileDto>, IMacroTileRepository
    {
        public override void Read(GameData data) => SaveAll(data.macroTiles);

        public override void Write(GameData data) => data.macroTiles = FindAll().ToList();
    }
}
