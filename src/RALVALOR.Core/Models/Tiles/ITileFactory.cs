/*
 * Builds a tile from thirteen values, three of which are ints (numberOfResources,
 * waterSpawnedAtTick, originalResourceCount). Positional callers must keep their order, because
 * swapping them still compiles.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles
{
    public interface ITileFactory
    {
        ITile Create(
            TileType type,
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfResources,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
            float heightLevel,
            WaterLevel waterLevel,
            int waterSpawnedAtTick,
            bool waterHasSpawned,
            int originalResourceCount,
            TileHoleState holeState
        );
    }
}
