/*
 * Poppy-field tile: it keeps a Poppies resource built from a count and harvester ids, and saves
 * its state as a TileDto. Like the mushroom swamp, it forbids animals from entering. Water,
 * exploration, hole and growth handling come from the base class.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Balancings.Tiles;

namespace RALVALOR.Core.Models.Tiles {
    public class PoppyFieldTile : Tile {
        /// <summary>
        /// waterSpawnedAtTick is passed on as the base's water-creation tick.
        /// </summary>
        public PoppyFieldTile(
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfPoppies,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
            float heightLevel,
            WaterLevel waterLevel,
            int waterSpawnedAtTick,
            bool waterHasSpawned,
            TileModifiers modifiers,
            TileHoleState holeState
        ) : base(
            style,
            biome,
            position,
            new TileResources(new Poppies(numberOfPoppies, harvesters)),
            exploration,
            heightLevel,
            waterLevel,
            waterSpawnedAtTick,
            waterHasSpawned,
            modifiers, holeState
        ) {
        }

        public override TileType Type => TileType.PoppyField;

        /// <summary>
        /// Reads the poppy count and harvesters from the resources at call time, so the DTO
        /// captures the field as it stands at the moment of saving.
        /// </summary>
        public override TileDto ToDto() {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Poppies.Count,
                Resources.Poppies.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Poppies.Count,
                HoleState
            );
        }

        /// <summary>
        /// Animals are always refused here. Any other subject type gets the base answer, which
        /// depends on the building on the tile.
        /// </summary>
        public override bool CanBeMovedOnBy<T>() {
            if (typeof(IAnimal).IsAssignableFrom(typeof(T))) {
                return false;
            }

            return base.CanBeMovedOnBy<T>();
        }
    }
}
