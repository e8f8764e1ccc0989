/*
 * Rock tile: it builds a Rocks resource from the current count, harvester ids and an original
 * resource count, and saves all three in its TileDto. It does not override movement, so animals
 * may enter unless a building stands on it, following the base rule.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Balancings.Tiles;

namespace RALVALOR.Core.Models.Tiles {
    public class RockTile : Tile {
        /// <summary>
        /// Unlike the mushroom and poppy constructors, this one takes originalResourceCount and
        /// hands it to Rocks together with the count and harvesters.
        /// </summary>
        public RockTile(
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfRocks,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
            float heightLevel,
            WaterLevel waterLevel,
            int waterSpawnedAtTick,
            bool waterHasSpawned,
            int originalResourceCount,
            TileModifiers modifiers,
            TileHoleState holeState
        ) : base(
            style,
            biome,
            position,
            new TileResources(new Rocks(numberOfRocks, harvesters, originalResourceCount)),
            exploration,
            heightLevel,
            waterLevel,
            waterSpawnedAtTick,
            waterHasSpawned,
            modifiers, holeState
        ) {
        }

        public override TileType Type => TileType.Rock;

        /// <summary>
        /// The original count is read back through GetOriginalResourceCount, so a save-and-load
        /// round trip feeds it into the constructor again.
        /// </summary>
        public override TileDto ToDto() {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Rocks.Count,
                Resources.Rocks.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Rocks.GetOriginalResourceCount(),
                HoleState
            );
        }
    }
}
