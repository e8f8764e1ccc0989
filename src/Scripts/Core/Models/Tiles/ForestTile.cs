/*
 * Models a forest tile: its resource is a Trees object built from the tree count and the
 * harvesters, and the remaining values go to Tile. ToDto snapshots the live state for saving. The
 * tile also overrides MeetsRequirementForLight so that the light requirement depends on trees
 * remaining on the tile.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Water;
using UniRx;

namespace RALVALOR.Core.Models.Tiles
{
    public class ForestTile : Tile
    {
        public ForestTile(TileStyle style, Biome biome, Position position, int numberOfTrees,
            ITileExploration exploration, IEnumerable<int> harvesters, float heightLevel, WaterLevel waterLevel,
            int waterSpawnedAtTick, bool waterHasSpawned, TileModifiers modifiers, TileHoleState holeState) :
            base(style, biome, position, new TileResources(new Trees(numberOfTrees, harvesters)), exploration,
                heightLevel, waterLevel,
                waterSpawnedAtTick, waterHasSpawned, modifiers, holeState)
        {
        }

        public override TileType Type => TileType.Forest;

        /// <summary>
        /// The original resource count is asked of Trees, since this constructor takes no such
        /// argument.
        /// </summary>
        public override TileDto ToDto()
        {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Trees.Count,
                Resources.Trees.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Trees.GetOriginalResourceCount(),
                HoleState
            );
        }

        /// <summary>
        /// Seeds the stream with a change from the current count to itself, so subscribers get a
        /// value at once. For example, once the last tree is cut, NewCount 0 yields false.
        /// </summary>
        protected override IObservable<bool> MeetsRequirementForLight => Resources.Trees.OnCountChangedAsObservable()
            .StartWith(new GrowingResourceCountChangedResult(Resources.Trees.Count, Resources.Trees.Count))
            .Select(change => change.NewCount > 0);
    }
}
