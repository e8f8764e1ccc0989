/*
 * Defines the toad pond tile: its count and harvesters are wrapped as toads inside the tile's
 * resources, it writes itself to a TileDto whose field order matches what TileService.Load reads
 * back, and it refuses to be moved on by animals.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles
{
    public class ToadPondTile : Tile
    {
        public ToadPondTile(
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfToads,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
            float heightLevel,
            WaterLevel waterLevel,
            int waterSpawnedAtTick,
            bool waterHasSpawned,
            TileModifiers modifiers,
            TileHoleState holeState)
            : base(style, biome, position, new TileResources(new Toads(numberOfToads, harvesters)),
                exploration, heightLevel, waterLevel, waterSpawnedAtTick, waterHasSpawned,
                modifiers, holeState)
        {
        }

        public override TileType Type => TileType.ToadPond;

        /// <summary>
        /// Saves the would-be water level rather than the effective one, so blocking is judged
        /// again after loading. The original count is taken without its offset.
        /// </summary>
        public override TileDto ToDto()
        {
            return new
            (
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Toads.Count,
                Resources.Toads.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Toads.GetOriginalResourceCount(includeOffset: false),
                HoleState
            );
        }

        /// <summary>
        /// Any T that can be assigned to IAnimal is refused; all other types use the base rule.
        /// </summary>
        public override bool CanBeMovedOnBy<T>()
        {
            if (typeof(IAnimal).IsAssignableFrom(typeof(T)))
                return false;

            return base.CanBeMovedOnBy<T>();
        }
    }
}
