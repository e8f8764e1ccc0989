using System;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.MacroTiles
{
    // The macro tile sprites are art that the renderer holds; none ship here, so no tile gets a macro tile sprite.
    [Serializable]
    public class MacroTileGraphics : IMacroTileGraphics
    {
        public int GetNumberOfMacroTileSprites(Biome biome, TileType tileType, TileStyle tileStyle, MacroTileSize size) => 0;
    }
}
