/*
 * Reports how many macro tile sprites exist for a given biome, tile type, style and size.
 */
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.MacroTiles
{
    public interface IMacroTileGraphics
    {
        int GetNumberOfMacroTileSprites(Biome biome, TileType tileType, TileStyle tileStyle, MacroTileSize size);
    }
}
