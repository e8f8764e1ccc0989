/*
 * Water on a tile. Raise and Spawn take a tick, and Lower does not. It has a spawned flag with its
 * creation tick, the level the tile would have, and dependencies for movement costs and blocking
 * elements.
 */
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public interface ITileWater : IWater
    {
        void Raise(int tick);
        void Spawn(int tick);
        bool WaterHasSpawned { get; }
        int WaterCreatedAtTick { get; }
        void Lower();
        IWaterMovementCosts WaterMovementCosts { get; set; }
        IWaterBlockingElements WaterBlockingElements { set; }
        WaterLevel WouldBeWaterLevel { get; }
    }
}
