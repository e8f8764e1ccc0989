/*
 * Returns decoration settings for a combination of biome, tile type and tile style.
 */
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.TileDecorations;

public interface ITileDecorationGraphics
{
    TileTypeDecorationGraphicsSettings GetDecorationSettings(Biome biome, TileType tileType, TileStyle tileStyle);
}
