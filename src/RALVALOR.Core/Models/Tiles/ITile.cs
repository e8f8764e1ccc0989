/*
 * Declares a map tile with its quadrant, style, biome and type, its exploration state and its
 * position. It also holds its building and locust hive, resources, animals, movement costs,
 * neighbours, water, height and hole state. Tiles are ticked, lightable and hoverable, raise
 * events for placed buildings and holes, and convert to a DTO.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Tiles
{
    public interface ITile : ITickable, IHasLightable, IHasHoverable
    {
        event BuildingPlacedOnTileHandler OnBuildingPlacedOnTile;
        event HoleMadeHandler OnHoleMade;

        QuadrantId QuadrantId { get; set; }

        TileStyle Style { get; }
        Biome Biome { get; }
        TileType Type { get; }

        bool IsExplored { get; }
        bool IsVisible { get; }
        
        Position Position { get; }
        
        ICanShowBuildingArea BuildingArea { get; }
        ICanShowIfBuildingCanBePlaced BuildingCanBePlaced { get; }
        
        /// <summary>
        /// Building and LocustHive are both Optional and settable.
        /// </summary>
        Optional<IBuilding> Building { get; set; }
        
        
        ITileResources Resources { get; }

        IReadOnlyList<IAnimal> Animals { get; }
        
        void AddAnimal(IAnimal animal);
        /// <summary>
        /// RemoveAnimal returns a bool, while AddAnimal returns nothing.
        /// </summary>
        bool RemoveAnimal(IAnimal animal);

        
        /// <summary>
        /// Generic with no arguments: the answer depends on the subject type T, not on a subject
        /// instance.
        /// </summary>
        bool CanBeMovedOnBy<T>() where T : ISubject;
        
        IMovementCosts MovementCosts { get; set; }

        void AddNeighbouringTile(ITile tile);
        /// <summary>
        /// AddNeighbouringTile adds one tile at a time; the exclusive neighbours form an IList and
        /// the inclusive ones an IEnumerable.
        /// </summary>
        IList<ITile> NeighbouringTilesExclusive { get; }
        IEnumerable<ITile> NeighbouringTilesInclusive { get; }

        ITileExploration Exploration { get; }
        
        TileDto ToDto();
        
        float HeightLevel { get; }
        
        ITileWater TileWater { get; }
        
        void RaiseOrSpawnWater(int tick);
        
        void InitializeLightModifiers();
        Optional<ILocustHive> LocustHive { get; set; }
        
        TileHoleState HoleState { get; set; }
    }
}
