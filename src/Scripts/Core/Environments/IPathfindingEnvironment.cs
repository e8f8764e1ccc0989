/*
 * Steers the subject one Movement at a time toward a position, a positionable, several positions,
 * or the nearest unexplored or hidden position from an array, and reports per-position explored
 * and hidden state; each step comes back as a nullable Movement.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Environments
{
    public interface IPathfindingEnvironment
    {
        IEnumerable<Movement> Moves { get; }
        bool IsExplored(Position position);
        bool IsHidden(Position position);
        Movement? TryToMoveTowards(Position position);
        Movement? NextTowards(IPositionable positionable);
        bool PathExists(Position to);
        Movement? NextTowards(Position position);
        Movement? NextTowards(IEnumerable<Position> positions);
        Movement? NextTowardsClosestUnexplored(Position[] positions);
        Movement? NextTowardsClosestHidden(Position[] positions);
    }
}
