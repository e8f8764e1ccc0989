/*
 * Plain tile with no resources: it builds the base tile around an empty TileResources and saves
 * itself with zero resource counts. Movement rules and everything else come unchanged from the
 * base class.
 */
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles {
    public class PlainTile : Tile {
        /// <summary>
        /// Takes no resource count, harvesters or original count, so the factory drops those values
        /// for plain tiles.
        /// </summary>
        public PlainTile(
            TileStyle style,
            Biome biome,
            Position position,
            ITileExploration exploration,
            float heightLevel,
            WaterLevel waterLevel,
            int waterCreatedAtTick,
            bool waterHasSpawned,
            TileModifiers modifiers,
            TileHoleState holeState
        ) : base(
            style,
            biome,
            position,
            new TileResources(),
            exploration,
            heightLevel,
            waterLevel,
            waterCreatedAtTick,
            waterHasSpawned,
            modifiers, holeState
        ) {
        }

        public override TileType Type => TileType.Plain;

        /// <summary>
        /// Both the current and the original resource counts are written as 0, matching the empty
        /// resources given to the base.
        /// </summary>
        public override TileDto ToDto() {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                0,
                Resources.Trees.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                0, HoleState
            );
        }
    }
}
