/*
 * Places a construct shape in the world: its base cell sits at WorldPosition and BaseHeight, and
 * every other solid cell of the shape is offset from there along Q and in height, staying in the
 * same R row. OccupiesPosition maps a world cell back into the shape grid to test it, while
 * GetOccupyingPositions maps every solid grid cell out to world cells; the placement calculator
 * uses both to detect collisions. FromDto and ToDto convert to and from the saved form.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public class MonumentDistrictConstruct
    {
        public MonumentDistrictConstructShape Shape { get; }
        public Position WorldPosition { get; }
        /// <summary>
        /// For the shown shapes, whose base lies in the bottom row, this is one above the topmost
        /// cell: base height 3 with shape height 3 occupies heights 3 to 5 and gives 6.
        /// </summary>
        public int TotalHeight => BaseHeight + Shape.Height;
        public int BaseHeight { get; }
        public bool IsFlipped { get; set; }

        public MonumentDistrictConstruct(Position worldPosition, int baseHeight, MonumentDistrictConstructShape shape)
        {
            WorldPosition = worldPosition;
            Shape = shape;
            BaseHeight = baseHeight;
        }

        public static MonumentDistrictConstruct FromDto(MonumentDistrictConstructDto dto)
        {
            var worldPosition = Position.Of(dto.WorldPosition);
            var height = dto.Height;
            var shape = MonumentDistrictConstructShapes.ToShape(dto.ShapeType);

            return new MonumentDistrictConstruct(worldPosition, height, shape) { IsFlipped = dto.IsFlipped };
        }
        
        public bool OccupiesPosition(Position position, int height)
        {
            // A construct only spans cells in its own row R, so other rows are rejected before any
            // grid lookup.
            if (position.R != WorldPosition.R)
            {
                return false;
            }
            
            // Example: a J shape (base at grid 1,0) at Q 5 and base height 3. Querying Q 5 at
            // height 5 gives offsets 0,2 and grid 1,2, which is solid, while Q 4 at height 5 maps
            // to grid 0,2, which is empty.
            var xOffsetFromBase = (position - WorldPosition).Q;
            var yOffsetFromBase = height - BaseHeight;
            var gridPosition = Shape.OffsetGridPositionFromBase(xOffsetFromBase, yOffsetFromBase);

            // Without this check GetTypeAtGridPosition would index outside the shape array.
            if (!Shape.IsWithinBounds(gridPosition))
            {
                return false;
            }

            return Shape.IsPositionSolid(gridPosition);
        }
        
        public IEnumerable<Tuple<Position, int>> GetOccupyingPositions()
        {
            var positions = new List<Tuple<Position, int>>();
            Shape.ForEachGridPosition(gridPosition =>
            {
                if (!Shape.IsPositionSolid(gridPosition))
                {
                    return;
                }
                
                var offsetFromBase = Shape.GetOffsetFromBasePosition(gridPosition);
                // Only Q shifts and R is kept, matching the row check in OccupiesPosition.
                var position = Position.Of(WorldPosition.R, WorldPosition.Q + offsetFromBase.x);
                var height = BaseHeight + offsetFromBase.y;
                    
                positions.Add(new Tuple<Position, int>(position, height));
            });
            
            return positions;
        }

        public MonumentDistrictConstructDto ToDto() => new(WorldPosition.ToDto(), BaseHeight, Shape.Type, IsFlipped);
    }
}
