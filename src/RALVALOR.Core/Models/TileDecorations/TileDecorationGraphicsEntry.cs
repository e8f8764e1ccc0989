/*
 * One serialized row of the decoration settings table: a biome, tile type and style key plus the
 * settings for it. Unity fills the private fields, and the properties only read them.
 */
using System;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.TileDecorations
{
    [Serializable]
    public class TileDecorationGraphicsEntry
    {
        /// <summary>
        /// New rows default to the fertile biome and the first style, with settings already created
        /// so none starts null.
        /// </summary>
        [SerializeField] private Biome biome = Biome.Fertile;
        [SerializeField] private TileType tileType;
        [SerializeField] private TileStyle tileStyle = TileStyle.Style1;
        [SerializeField] private TileTypeDecorationGraphicsSettings settings = new TileTypeDecorationGraphicsSettings();

        public Biome Biome => biome;
        public TileType TileType => tileType;
        public TileStyle TileStyle => tileStyle;
        public TileTypeDecorationGraphicsSettings Settings => settings;
    }
}
