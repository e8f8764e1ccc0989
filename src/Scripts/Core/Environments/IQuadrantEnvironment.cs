/*
 * Per-quadrant lookups: the center, the status, and a center position chosen with a caller's
 * predicate over positions.
 */
using System;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Environments
{
    public interface IQuadrantEnvironment
    {
        Position GetCenter(QuadrantId quadrantId);
        
        QuadrantStatus GetStatus(QuadrantId quadrantId);

        Position GetUnblockedCenterPosition(QuadrantId quadrantId, Func<Position, bool> evaluatePositionFunc);
    }
}
