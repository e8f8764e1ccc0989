/*
 * Immutable value that bundles a quadrant id with its sector center positions, its explored
 * positions and a flag for whether the camera should be repositioned.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Sectors
{
    public readonly struct SectorExplorationResult
    {
        public QuadrantId QuadrantId { get; }
        public IList<Position> SectorCenters { get; }
        public IList<Position> ExploredPositions { get; }
        public bool ShouldRepositionCamera { get; }

        /// <summary>
        /// The lists are stored by reference, not copied, so changes made to them through any other
        /// holder show up here.
        /// </summary>
        public SectorExplorationResult(QuadrantId quadrantId, IList<Position> sectorCenters,
            IList<Position> exploredPositions, bool shouldRepositionCamera)
        {
            QuadrantId = quadrantId;
            SectorCenters = sectorCenters;
            ExploredPositions = exploredPositions;
            ShouldRepositionCamera = shouldRepositionCamera;
        }
    }
}
