/*
 * Declares map-wide exploration. Positions are explored or hidden one at a time, and position sets
 * are kept per status and for the hidden or explored borders. It also gives a per-quadrant
 * exploration count and has events for readiness and status changes.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.Exploration
{
    public interface ITileExplorationService : ITickable
    {
        event ExplorationReadyHandler OnExplorationReady;
        event ExplorationStatusChangedHandler OnExplorationStatusChanged;
        

        /// <summary>
        /// The default of animateUncover is compiled into each call site, so calls through this
        /// contract pass false when it is omitted, even if an implementation declares another
        /// default.
        /// </summary>
        void Explore(
            Position position,
            bool animateUncover = false
        );
        
        void Hide(Position position);
        
        IEnumerable<Position> AllPositions { get; }
        
        ISet<Position> ExploredPositions { get; }
        ISet<Position> VisiblePositions { get; }
        ISet<Position> HiddenPositions { get; }
        
        ISet<Position> HiddenPositionsNextToExploredOrVisible { get; }
        ISet<Position> HiddenOrExploredPositionsNextToVisible { get; }

        int GetExplorationCount(QuadrantId quadrantId);
    }

    
}
