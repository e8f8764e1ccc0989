/*
 * Wraps a small integer grid describing a construct's footprint, where 0 is empty, 1 is solid and
 * 2 is the solid base cell. Grid positions run with x to the right and y upward from the bottom
 * row, but the array stores row 0 on top, so GetTypeAtGridPosition flips the row index. Offsets
 * relative to the base cell let callers convert between world offsets and grid cells.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public class MonumentDistrictConstructShape
    {
        private readonly Vector2Int _basePosition;
        private readonly int[,] _underlyingShape;
        
        public MonumentDistrictConstructShapeType Type { get; }
        public MonumentDistrictConstructShapeCategory Category { get; }
        public int Height { get; }
        public int Width { get; }

        public MonumentDistrictConstructShape(MonumentDistrictConstructShapeType type, MonumentDistrictConstructShapeCategory category, int[,] underlyingShape)
        {
            Type = type;
            Category = category;
            _underlyingShape = underlyingShape;
            Height = _underlyingShape.GetLength(0);
            Width = _underlyingShape.GetLength(1);
            // Must run after Height and Width are set, because FindBasePosition iterates over
            // them.
            _basePosition = FindBasePosition();
        }
        
        public Vector2Int OffsetGridPositionFromBase(int xOffset, int yOffset) => _basePosition + new Vector2Int(xOffset, yOffset);
        public Vector2Int GetOffsetFromBasePosition(Vector2Int gridPosition) => gridPosition - _basePosition;
        public bool IsWithinBounds(Vector2Int gridPosition) => gridPosition.x >= 0 && gridPosition.x < Width && gridPosition.y >= 0 && gridPosition.y < Height;
        public bool IsPositionSolid(Vector2Int gridPosition) => GetTypeAtGridPosition(gridPosition) != 0;
        
        public void ForEachGridPosition(Action<Vector2Int> action)
        {
            for (var x = 0; x < Width; x++)
            {
                for (var y = 0; y < Height; y++)
                {
                    var gridPosition = new Vector2Int(x, y);
                    action(gridPosition);
                }
            }
        }

        /// <summary>
        /// Falls back to 0,0 when no cell holds 2; if several did, the last one visited (x outer, y
        /// inner) would win.
        /// </summary>
        private Vector2Int FindBasePosition()
        {
            var basePosition = Vector2Int.zero;
            ForEachGridPosition(gridPosition =>
            {
                if (GetTypeAtGridPosition(gridPosition) == 2)
                {
                    basePosition = gridPosition;
                }
            });

            return basePosition;
        }

        private int GetTypeAtGridPosition(Vector2Int gridPosition)
        {
            // Example: OneByThree has Height 3, so grid y 0 reads array row 2, the bottom row
            // holding the base.
            var underlyingShapeZeroCenteredY = Height - gridPosition.y - 1;
            return _underlyingShape[underlyingShapeZeroCenteredY, gridPosition.x];
        }
    }
}
