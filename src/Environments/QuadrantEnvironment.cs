/*
 * Gives agents quadrant data: a quadrant's center from the map shape, its status from the quadrant
 * service, and a search for the nearest position around that center that a caller-supplied test
 * accepts.
 */
using System;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class QuadrantEnvironment : IQuadrantEnvironment
    {
        private readonly IMapShapeService _mapShapeService;
        private readonly IQuadrantService _quadrantService;

        public QuadrantEnvironment(IMapShapeService mapShapeService, IQuadrantService quadrantService)
        {
            _mapShapeService = mapShapeService;
            _quadrantService = quadrantService;
        }

        public Position GetCenter(QuadrantId quadrantId) =>
            _mapShapeService.Shape.GetQuadrant(quadrantId).Center;

        public QuadrantStatus GetStatus(QuadrantId quadrantId) =>
            _quadrantService.GetQuadrant(quadrantId).Status;

        /// <summary>
        /// Tests rings around the quadrant center, starting at distance 1 and widening by one each
        /// pass, and returns the first accepted position in the nearest ring that has one. The
        /// break leaves only the inner loop; the outer loop then ends because a position was found.
        /// The loop only ends once the test accepts a position.
        /// </summary>
        public Position GetUnblockedCenterPosition(QuadrantId quadrantId, Func<Position, bool> evaluatePositionFunc)
        {
            var mapCenter = GetCenter(quadrantId);
            Position unblockedCenterPosition = null;
            var range = 1;
            while (unblockedCenterPosition == null)
            {
                foreach (var position in mapCenter.AtDistance(range))
                {
                    if (evaluatePositionFunc.Invoke(position))
                    {
                        unblockedCenterPosition = position;
                        break;
                    }
                }

                range++;
            }

            return unblockedCenterPosition;
        }
    }
}
