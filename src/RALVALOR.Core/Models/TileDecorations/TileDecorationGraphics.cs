using System;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.TileDecorations
{
    // The decoration settings are art data that the renderer holds; here every tile type gets the settings' defaults.
    [Serializable]
    public class TileDecorationGraphics : ITileDecorationGraphics
    {
        public TileTypeDecorationGraphicsSettings GetDecorationSettings(Biome biome, TileType tileType, TileStyle tileStyle) =>
            new TileTypeDecorationGraphicsSettings();
    }
}
