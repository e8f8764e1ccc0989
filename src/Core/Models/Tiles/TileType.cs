/*
 * Defines the tile types and the per-type rules other code asks about: edge placement of macro
 * tiles, quadrant resource info and its order, associated resource, growing resources, locust
 * hives and the name key. The switches differ in their fallback. Some throw
 * ArgumentOutOfRangeException for any type they do not list, and others return false.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Tiles
{
    /// <summary>
    /// A new member must be added to the switches without a default arm (CanPlaceMacroTilesAtEdge,
    /// IsIncludedInQuadrantResourceInfo) and, where it applies, to the order and resource switches,
    /// or those calls will throw.
    /// </summary>
    public enum TileType
    {
        Plain,
        Forest,
        Rock,
        ToadPond,
        MushroomSwamp,
        PoppyField,
        Mountain,
        CopperOre,
        Ruin
    }

    public static class TileTypeExtensions
    {
        /// <summary>
        /// True for the six resource-bearing types and false for Plain, Forest and Mountain. Any
        /// value outside the enum throws.
        /// </summary>
        public static bool CanPlaceMacroTilesAtEdge(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Plain => false,
                TileType.Forest => false,
                TileType.Rock => true,
                TileType.ToadPond => true,
                TileType.MushroomSwamp => true,
                TileType.PoppyField => true,
                TileType.Mountain => false,
                TileType.CopperOre => true,
                TileType.Ruin => true,
                _ => throw new ArgumentOutOfRangeException(nameof(tileType), tileType, null)
            };
        }

        public static bool IsIncludedInQuadrantResourceInfo(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Plain => false,
                TileType.Forest => false,
                TileType.Rock => true,
                TileType.ToadPond => true,
                TileType.MushroomSwamp => true,
                TileType.PoppyField => true,
                TileType.Mountain => false,
                TileType.CopperOre => true,
                TileType.Ruin => true,
                _ => throw new ArgumentOutOfRangeException(nameof(tileType), tileType, null)
            };
        }

        /// <summary>
        /// Covers only the six types for which IsIncludedInQuadrantResourceInfo is true. Plain,
        /// Forest and Mountain throw, so check inclusion first.
        /// </summary>
        public static int GetQuadrantResourceInfoOrder(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Rock => 1,
                TileType.CopperOre => 2,
                TileType.Ruin => 3,
                TileType.PoppyField => 4,
                TileType.MushroomSwamp => 5,
                TileType.ToadPond => 6,

                _ => throw new ArgumentOutOfRangeException(nameof(tileType), tileType, null)
            };
        }

        /// <summary>
        /// Forest maps to Wood even though HasResource is false for it. Plain and Mountain have no
        /// mapping and throw.
        /// </summary>
        public static ResourceType GetAssociatedResource(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Rock => ResourceType.Stone,
                TileType.ToadPond => ResourceType.GreenMedicine,
                TileType.MushroomSwamp => ResourceType.YellowMedicine,
                TileType.PoppyField => ResourceType.RedMedicine,
                TileType.CopperOre => ResourceType.CopperOre,
                TileType.Ruin => ResourceType.Relic,
                TileType.Forest => ResourceType.Wood,
                _ => throw new ArgumentOutOfRangeException($"No associated resource for {tileType} set up!")
            };
        }

        /// <summary>
        /// TileService uses this to decide which tiles are put in TilesWithGrowingResources and
        /// ticked.
        /// </summary>
        public static bool HasGrowingResources(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Forest => true,
                TileType.ToadPond => true,
                TileType.PoppyField => true,
                TileType.MushroomSwamp => true,
                _ => false
            };
        }

        /// <summary>
        /// Unlike the switches above, unlisted types return false here instead of throwing.
        /// </summary>
        public static bool HasResource(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Rock => true,
                TileType.CopperOre => true,
                TileType.Ruin => true,
                TileType.PoppyField => true,
                TileType.MushroomSwamp => true,
                TileType.ToadPond => true,
                _ => false
            };
        }

        public static bool CanHaveLocustHive(this TileType tileType)
        {
            return tileType switch
            {
                TileType.Plain => true,
                TileType.Forest => true,
                _ => false
            };
        }

        public static LocaKey ToNameLocaKey(this TileType tileType)
        {
            // The key is built from the enum member's name, for example "tileTypes.ToadPond.name",
            // so renaming a member changes its localization key.
            return new LocaKey(TableReferenceId.World, $"tileTypes.{tileType}.name");
        }
    }
}
