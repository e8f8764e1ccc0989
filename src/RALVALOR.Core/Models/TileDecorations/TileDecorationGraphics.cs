using System;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.TileDecorations
{
    // The decorations' settings belong to their art, which the renderer holds; none ships here, so no tile type has
    // decorations.
    [Serializable]
    public class TileDecorationGraphics : ITileDecorationGraphics
    {
        public TileTypeDecorationGraphicsSettings GetDecorationSettings(Biome biome, TileType tileType, TileStyle tileStyle) => null;
    }
}
