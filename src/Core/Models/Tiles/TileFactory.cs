/*
 * Builds a tile of a given TileType from saved or generated values, then wires in balancing and
 * modifiers before returning it. The constructor chosen for the type decides which arguments that
 * kind uses. Every tile then gets exploration balancing, movement costs, water movement costs and
 * resource balancing. Forest, toad pond, mushroom swamp and poppy field tiles also get
 * per-position growth modifiers. Only after all of that are the tile's resources initialised. The
 * growth-modifier factory is injected lazily.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Util.Zenject;
using RALVALOR.Core.Models.Water;
using Zenject;

namespace RALVALOR.Core.Models.Tiles {
    public class TileFactory : ITileFactory {
        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;
        /// <summary>
        /// Resolved on first Value access, so building only plains, rocks, mountains, copper ore or
        /// ruins never creates it.
        /// </summary>
        private readonly ILazyInject<IGrowingResourceModifiersFactory> _growingResourceModifiersFactory;

        [Inject]
        public TileFactory(
            Balancing balancing,
            Modifiers modifiers,
            ILazyInject<IGrowingResourceModifiersFactory> growingResourceModifiersFactory
        ) {
            _balancing = balancing;
            _modifiers = modifiers;
            _growingResourceModifiersFactory = growingResourceModifiersFactory;
        }

        /// <summary>
        /// Virtual, so a subclass can change or extend creation. Plain and Mountain ignore
        /// numberOfResources and harvesters. Only Rock, CopperOre and Ruin receive
        /// originalResourceCount.
        /// </summary>
        public virtual ITile Create(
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
        ) {
            // The same TileModifiers instance is handed to every tile this factory builds.
            var tileModifications = _modifiers.Tiles;
            // Each TileType maps to one concrete tile. A value with no matching arm throws
            // ArgumentOutOfRangeException before any wiring runs.
            ITile tile = type switch {
                TileType.Forest => new ForestTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.Plain => new PlainTile(
                    style,
                    biome,
                    position,
                    exploration,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.Rock => new RockTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    originalResourceCount,
                    tileModifications, holeState
                ),
                TileType.ToadPond => new ToadPondTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.MushroomSwamp => new MushroomSwampTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.PoppyField => new PoppyFieldTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.Mountain => new MountainTile(
                    style,
                    biome,
                    position,
                    exploration,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    tileModifications, holeState
                ),
                TileType.CopperOre => new CopperOreTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    originalResourceCount,
                    tileModifications, holeState
                ),
                TileType.Ruin => new RuinTile(
                    style,
                    biome,
                    position,
                    numberOfResources,
                    exploration,
                    harvesters,
                    _modifiers.CountableResources.GetModifiersForTile(type),
                    _balancing.CountableResources.GetBalancingForTile(type),
                    heightLevel,
                    waterLevel,
                    waterSpawnedAtTick,
                    waterHasSpawned,
                    originalResourceCount,
                    tileModifications, holeState
                ),
                _ => throw new ArgumentOutOfRangeException(nameof(type), type,
                    "TileType does not have a corresponding class")
            };

            // These assignments happen after construction because they are made on the finished
            // tile. GetFor receives the tile itself to pick its movement costs.
            tile.Exploration.Balancing = _balancing.Tiles.Explore;
            tile.MovementCosts = _balancing.Movement.GetFor(tile);
            tile.TileWater.WaterMovementCosts = _balancing.Movement.Water;
            // Assigned before the Initialize call below, so the resources already carry balancing
            // when they initialise.
            tile.Resources.Balancing = _balancing;
            // Only forest, toad pond, mushroom swamp and poppy field tiles get growth modifiers,
            // each created for this tile's type and position. Other kinds have no case here and
            // are left unchanged.
            switch (type) {
                case TileType.Forest:
                    tile.Resources.Trees.Modifiers =
                        _growingResourceModifiersFactory.Value.CreateFor(TileType.Forest, position);
                    break;

                case TileType.ToadPond:
                    tile.Resources.Toads.Modifiers =
                        _growingResourceModifiersFactory.Value.CreateFor(TileType.ToadPond, position);
                    break;

                 case TileType.MushroomSwamp:
                     tile.Resources.Mushrooms.Modifiers =
                         _growingResourceModifiersFactory.Value.CreateFor(TileType.MushroomSwamp, position);
                     break;

                 case TileType.PoppyField:
                     tile.Resources.Poppies.Modifiers =
                         _growingResourceModifiersFactory.Value.CreateFor(TileType.PoppyField, position);
                     break;
            }
            // Runs last, after every assignment above; moving it earlier would initialise
            // resources before their balancing and modifiers are set.
            tile.Resources.Initialize();

            return tile;
        }
    }
}
