/*
 * Declares per-tile exploration with three statuses and a ticked state. A tile can be made
 * visible, explored or hidden, and each change is reported with its from and to status. A set-only
 * balancing provides how long an explored tile stays visible.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles.Exploration
{
    public delegate void TileExplorationStatusChangedHandler(
        TileExplorationStatus from,
        TileExplorationStatus to
    );

    /// <summary>
    /// Hidden is 0, so a default status is Hidden.
    /// </summary>
    public enum TileExplorationStatus
    {
        Hidden,
        Explored,
        Visible,
    }
    
    public interface ITileExplorationBalancing
    {
        int ExploredTileStaysVisibleInTicks { get; }
    }
    
    public interface ITileExploration : ITickable
    {
        event TileExplorationStatusChangedHandler OnStatusChanged;
    
        void MakeVisible();
        void Explore();
        void Hide();
        
        TileExplorationStatus Status { get; }
        
        /// <summary>
        /// Set-only: the balancing can be assigned but not read back through this contract.
        /// </summary>
        ITileExplorationBalancing Balancing { set; }
        bool AllNeighboursAreHidden { get; set; }
        
        int TicksVisible { get; }
    }
}
