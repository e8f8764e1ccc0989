using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.TileDecorations
{
    // The decorations' settings per biome, tile type and style (frequency, bonus radius, which decoration types); a
    // tile type without settings gets no decorations.
    [Serializable]
    public class TileDecorationGraphics : ITileDecorationGraphics
    {
        [SerializeField] private List<TileDecorationGraphicsEntry> settings = new List<TileDecorationGraphicsEntry>();

        public TileTypeDecorationGraphicsSettings GetDecorationSettings(Biome biome, TileType tileType, TileStyle tileStyle) =>
            settings.FirstOrDefault(entry => entry.Biome == biome && entry.TileType == tileType && entry.TileStyle == tileStyle)?.Settings;
    }
}
