/*
 * Immutable record of one tile's exploration change: its position, the status before and after,
 * and whether the uncover should be animated.
 */
namespace RALVALOR.Core.Models.Tiles.Exploration {
    public struct ExplorationStatusChangedResult {
        
        public Position Position { get; }
        public TileExplorationStatus From { get; }
        public TileExplorationStatus To { get; }
        public bool AnimateUncover { get; }

        /// <summary>
        /// AnimateUncover stays false unless the caller passes true.
        /// </summary>
        public ExplorationStatusChangedResult(Position position, TileExplorationStatus from, TileExplorationStatus to, bool animateUncover = false) {
            Position = position;
            From = from;
            To = to;
            AnimateUncover = animateUncover;
        }
        
    }
}
