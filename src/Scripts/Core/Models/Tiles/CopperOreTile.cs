/*
 * Models a map tile whose resource is copper ore. The constructor wraps the ore count, its
 * harvesters and the original resource count in a CopperOre held by TileResources, and passes
 * everything else to Tile. ToDto turns the live tile back into a TileDto for saving. It reads the
 * ore values from Resources rather than from the constructor arguments, so any harvesting since
 * creation is captured.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles
{
    public class CopperOreTile : Tile
    {
        public CopperOreTile(TileStyle style, Biome biome, Position position, int numberOfCopper,
            ITileExploration exploration, IEnumerable<int> harvesters, float heightLevel, WaterLevel waterLevel,
            int waterCreatedAtTick, bool waterHasSpawned, int originalResourceCount, TileModifiers modifiers,
            TileHoleState holeState) : base(style,
            biome, position, new TileResources(new CopperOre(numberOfCopper, harvesters, originalResourceCount)),
            exploration, heightLevel, waterLevel, waterCreatedAtTick, waterHasSpawned, modifiers, holeState)
        {
        }

        public override TileType Type => TileType.CopperOre;
        
        /// <summary>
        /// The water fields come from TileWater, so the persisted level is WouldBeWaterLevel rather
        /// than the level passed in.
        /// </summary>
        public override TileDto ToDto()
        {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.CopperOre.Count,
                Resources.CopperOre.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.CopperOre.GetOriginalResourceCount(),
                HoleState
            );
        }
    }
}
