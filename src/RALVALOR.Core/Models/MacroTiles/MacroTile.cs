/*
 * Holds one placed macro tile: the terrain it decorates, its footprint size, its center and which
 * sprite variant it shows.
 */
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.MacroTiles
{
    public class MacroTile
    {
        public MacroTile(Biome biome, TileType tileType, TileStyle style, MacroTileSize size, Position center,
            int spriteIndex)
        {
            Biome = biome;
            TileType = tileType;
            Style = style;
            Size = size;
            Center = center;
            SpriteIndex = spriteIndex;
        }

        public Biome Biome { get; }
        public TileType TileType { get; }
        public TileStyle Style { get; }
        public MacroTileSize Size { get; }
        public Position Center { get; }
        public int SpriteIndex { get; }

        /// <summary>
        /// Only center, size and sprite index are saved; biome, type and style are read back from
        /// the tile at the center on load.
        /// </summary>
        public MacroTileDto ToDto() => new(Center.ToDto(), Size, SpriteIndex);
    }
}
