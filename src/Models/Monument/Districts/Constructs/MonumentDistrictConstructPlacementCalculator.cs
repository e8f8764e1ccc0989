/*
 * Answers collision and stacking questions for constructs against a shared list of placed
 * constructs. A cell is free when no construct in its row occupies it at that height, and a
 * candidate shape fits when every solid cell it would cover is free. GetHeightForPlacingConstruct
 * finds the height on top of the highest occupant of a column, and
 * GetAvailableConstructsForPosition narrows the enabled shapes of a category down to those that
 * fit there.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public class MonumentDistrictConstructPlacementCalculator
    {
        /// <summary>
        /// Heights above this are never found by the downward scan in GetHeightAtPosition.
        /// </summary>
        private const int MaxHeight = 100;
        
        /// <summary>
        /// This is the caller's list itself, so constructs added to it later are seen by every
        /// check.
        /// </summary>
        private readonly IList<MonumentDistrictConstruct> _constructs;

        public MonumentDistrictConstructPlacementCalculator(IList<MonumentDistrictConstruct> constructs)
        {
            _constructs = constructs;
        }
        
        public bool IsSpaceAvailable(Position position, int height)
        {
            return !_constructs
                .Where(construct => construct.WorldPosition.R == position.R)
                .Any(construct => construct.OccupiesPosition(position, height));
        }

        /// <summary>
        /// Returns 0 when the ground cell is free, otherwise one above the highest occupied cell.
        /// For example, if heights 0 to 2 are taken the result is 3; gaps lower in the column are
        /// not used.
        /// </summary>
        public int GetHeightForPlacingConstruct(Position position)
        {
            var heightAtPosition = 0;
            if (!IsSpaceAvailable(position, heightAtPosition))
            {
                heightAtPosition = GetHeightAtPosition(position) + 1;
            }

            return heightAtPosition;
        }

        public IEnumerable<MonumentDistrictConstruct> GetAvailableConstructsForPosition(Position position, int height, MonumentDistrictConstructShapeCategory shapeCategory)
        {
            // Deferred LINQ query: the fit test runs only when the result is enumerated, against
            // the construct list as it is at that time.
            return MonumentDistrictConstructShapes.GetAllShapesFromCategory(shapeCategory)
                .Select(shape => new MonumentDistrictConstruct(position, height, shape))
                .Where(construct =>
                {
                    return construct.GetOccupyingPositions().All(occupyingPosition =>
                    {
                        return IsSpaceAvailable(occupyingPosition.Item1, occupyingPosition.Item2);
                    });
                });
        }

        public bool CanShapeBePlacedAt(MonumentDistrictConstructShape shape, Position position, int height)
        {
            var construct = new MonumentDistrictConstruct(position, height, shape);
            return construct.GetOccupyingPositions().All(occupyingPosition =>
            {
                return IsSpaceAvailable(occupyingPosition.Item1, occupyingPosition.Item2);
            });
        }

        private int GetHeightAtPosition(Position position)
        {
            var height = MaxHeight;
            
            // Scans from the top down so the first hit is the highest occupied height; height 0 is
            // not tested here and falls through to the final return of 0.
            while (height > 0)
            {
                var isOccupied = _constructs.Any(construct => construct.OccupiesPosition(position, height));
                if (isOccupied)
                {
                    return height;
                }

                height--;
            }

            return 0;
        }
    }
}
