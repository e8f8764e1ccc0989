/*
 * Places all macro tiles either in one call or stepwise through an IEnumerator, and looks them up
 * by position or by size.
 */
using System.Collections;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.MacroTiles
{
    public interface IMacroTileService
    {
        void PlaceAll();
        IEnumerator PlaceAllAsync();
        bool TryGetMacroTile(Position position, out MacroTile macroTile);
        IEnumerable<Position> GetAllPositions(MacroTileSize size);
    }
}
