/*
 * Ruin tile: it holds a Relic resource configured with countable-resource modifiers and balancing,
 * and saves its state as a TileDto. It reports that its light requirement is always met and keeps
 * the base movement rules.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles {
    public class RuinTile : Tile {
        /// <summary>
        /// Two modifier sets arrive here. modifiers goes to the Relic resource, while tileModifiers
        /// goes to the base and later drives light. The factory looks up both the
        /// countable-resource modifiers and the balancing by TileType.Ruin.
        /// </summary>
        public RuinTile(
            TileStyle style,
            Biome biome,
            Position position,
            int numberOfRelics,
            ITileExploration exploration,
            IEnumerable<int> harvesters,
            ICountableResourceModifiers modifiers,
            ICountableResourceBalancing balancing,
            float heightLevel,
            WaterLevel waterLevel,
            int waterSpawnedAtTick,
            bool waterHasSpawned,
            int originalResourceCount,
            TileModifiers tileModifiers,
            TileHoleState holeState
        ) : base(
            style,
            biome,
            position,
            new TileResources(new Relic(numberOfRelics, harvesters, modifiers, balancing, originalResourceCount)),
            exploration,
            heightLevel,
            waterLevel,
            waterSpawnedAtTick,
            waterHasSpawned,
            tileModifiers, holeState
        ) {
        }

        public override TileType Type => TileType.Ruin;

        /// <summary>
        /// Saves the current relic count, the harvesters and the count from
        /// GetOriginalResourceCount, matching the constructor's inputs for reloading.
        /// </summary>
        public override TileDto ToDto() {
            return new TileDto(
                Type,
                Style,
                Biome,
                Position.ToDto(),
                Resources.Relic.Count,
                Resources.Relic.Harvesters,
                Exploration.Status,
                Exploration.TicksVisible,
                HeightLevel,
                TileWater.WouldBeWaterLevel,
                TileWater.WaterCreatedAtTick,
                TileWater.WaterHasSpawned,
                Resources.Relic.GetOriginalResourceCount(),
                HoleState
            );
        }

        /// <summary>
        /// A single true value means that, once InitializeLightModifiers runs, the ruin shows the
        /// light from its tile modification whenever one exists. The base instead yields a constant
        /// 0.
        /// </summary>
        protected override System.IObservable<bool> MeetsRequirementForLight => UniRx.Observable.Return(true);
    }
}
