/*
 * Holds one tile's exploration status and how many ticks it has been visible. MakeVisible, Explore
 * and Hide change the status through a private setter and set TicksVisible to 0 or -1. While the
 * tile is Visible, each Tick counts up until the balancing threshold turns the tile Explored.
 */
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Tiles.Exploration {
    public class TileExploration : ITileExploration {

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(TileExploration));

        public event TileExplorationStatusChangedHandler OnStatusChanged;
        private TileExplorationStatus _status;
        
        public int TicksVisible { get; private set; }
        
        public bool AllNeighboursAreHidden { get; set; } = true;

        ITileExplorationBalancing _balancing;
        
        public TileExploration(TileExplorationStatus status, int ticksVisible) {
            Status = status;
            TicksVisible = ticksVisible;
        }
        
        public TileExplorationStatus Status {
            get => _status;
            // Assigning the same status again is silent, so calling Hide on a hidden tile raises
            // no event; subscribers receive the old and then the new status.
            private set {
                var oldStatus = _status;
                _status = value;
                if (oldStatus != _status) {
                    OnStatusChanged?.Invoke(oldStatus, _status);
                }
            }
        }

        public ITileExplorationBalancing Balancing {
            set => _balancing = value;
        }
        
        public void MakeVisible() {
            Status = TileExplorationStatus.Visible;
            TicksVisible = 0;
        }

        public void Explore() {
            Status = TileExplorationStatus.Explored;
            TicksVisible = -1;
        }

        public void Hide() {
            Status = TileExplorationStatus.Hidden;
            TicksVisible = -1;
        }

        /// <summary>
        /// _balancing must be assigned before this runs on a visible tile. With a threshold of 3,
        /// MakeVisible sets 0, the third Tick reaches 3 and calls Explore, and Explore sets
        /// TicksVisible to -1.
        /// </summary>
        public void Tick(Tick tick) {
            if (Status != TileExplorationStatus.Visible) {
                Logger.LogWarning($"{nameof(Tick)} should only be called when status is {TileExplorationStatus.Visible}");
                return;
            }

            TicksVisible++;
            if (TicksVisible == _balancing.ExploredTileStaysVisibleInTicks) {
                Explore();
            }
        }
        
    }
}
