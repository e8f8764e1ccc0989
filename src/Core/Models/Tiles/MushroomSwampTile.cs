/*
 * Mushroom-swamp tile: it wraps a Mushrooms resource, built from a count and harvester ids, in the
 * shared tile base. It writes its state into a TileDto for saving and refuses every animal type.
 * Water, exploration, hole state and growth blocking all come from the base class.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Balancings.Tiles;

namespace RALVALOR.Core.Models.Tiles {
    public class MushroomSwampTile : Tile {
        /// <summary>
        /// The mushroom count and harvesters go into a Mushrooms resource. All other arguments pass
        /// straight to the base constructor, which also makes growth stop while a building or
        /// locust hive is present.
        /// </summary>
        public MushroomSwampTile(
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfMushrooms,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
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
            new TileResources(new Mushrooms(numberOfMushrooms, harvesters)),
            exploration,
            heightLevel,
            waterLevel,
            waterCreatedAtTick,
            waterHasSpawned,
            modifiers, holeState
        ) {
        }

        public override TileType Type => TileType.MushroomSwamp;

        /// <summary>
        /// Saves the current mushroom count next to the count from GetOriginalResourceCount, so
        /// both survive a reload. The water slot takes WouldBeWaterLevel rather than the current
        /// WaterLevel.
        /// </summary>
        public override TileDto ToDto() {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Mushrooms.Count,
                Resources.Mushrooms.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Mushrooms.GetOriginalResourceCount(),
                HoleState
            );
        }

        /// <summary>
        /// Any animal type is refused outright, even on a tile without a building. Agents, caravans
        /// and other subjects fall through to the base rule.
        /// </summary>
        public override bool CanBeMovedOnBy<T>() {
            if (typeof(IAnimal).IsAssignableFrom(typeof(T))) {
                return false;
            }

            return base.CanBeMovedOnBy<T>();
        }
    }
}
