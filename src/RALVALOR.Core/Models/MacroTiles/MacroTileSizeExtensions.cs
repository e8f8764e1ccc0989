/*
 * Maps each macro tile size to its footprint around a center and to a color for debug meshes;
 * unknown values throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static RALVALOR.Core.Models.MacroTiles.MacroTileSize;

namespace RALVALOR.Core.Models.MacroTiles
{
    public static class MacroTileSizeExtensions
    {
        /// <summary>
        /// The three largest sizes cover everything within distance 3, 2 or 1 of the center; the
        /// medium and small ones list their tiles explicitly, starting with the center.
        /// MacroTileService checks each of these positions before placing and registers all of them
        /// on placement.
        /// </summary>
        public static IEnumerable<Position> GetPositions(this MacroTileSize size, Position center) => size switch
        {
            Enormous => center.WithinDistance(3),
            Huge => center.WithinDistance(2),
            Large => center.WithinDistance(1),
            MediumTiltedLeft => new[] { center, center.UpLeft, center.Left, center.Left.UpLeft },
            MediumTiltedRight => new[] { center, center.UpRight, center.Right, center.Right.UpRight },
            MediumTriangle => new[] { center, center.Left, center.UpLeft },
            Small => new[] { center },
            _ => throw new ArgumentOutOfRangeException(nameof(size), size, null)
        };

        /// <summary>
        /// MediumTiltedRight and MediumTriangle share cyan, so the two can't be told apart by
        /// color.
        /// </summary>
        public static Color GetDebugMeshColor(this MacroTileSize size) => size switch
        {
            Enormous => Color.magenta,
            Huge => Color.yellow,
            Large => Color.red,
            MediumTiltedLeft => Color.blue,
            MediumTiltedRight => Color.cyan,
            MediumTriangle => Color.cyan,
            Small => Color.green,
            _ => throw new ArgumentOutOfRangeException(nameof(size), size, null)
        };
    }
}
