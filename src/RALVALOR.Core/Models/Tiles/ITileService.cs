/*
 * Declares the ticked tile service. It places tiles, animals and buildings, looks tiles up by
 * position, type and quadrant, moves subjects between positions, punches holes and counts hidden
 * tiles. AllTilesPlaced is a method beside the OnAllTilesPlaced event, and punched positions are
 * passed through an event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tiles
{
    public delegate void TilesPunchedHandler(IEnumerable<Position> punchedPositions);

    public interface ITileService : ITickable
    {
        event AllTilesPlacedHandler OnAllTilesPlaced;
        event TilesPunchedHandler OnTilesPunched;
        
        IList<ITile> Tiles { get; }
        ISet<ITile> TilesWithGrowingResources { get; }

        void PlaceTile(TileType type, TileStyle style, Biome biome, Position position, int numberOfResources, float heightLevel);

        /// <summary>
        /// The type parameter is constrained to ITile.
        /// </summary>
        IEnumerable<T> GetTilesOfType<T>() where T : ITile;

        bool Exists(Position position);

        void PlaceAnimal(IAnimal animal);
        void PlaceBuilding(IBuilding building);

        Pathfinding.Movement Move(ISubject subject, Position from, Position to);

        ITile Get(Position position);
        /// <summary>
        /// Get and TryGet both look up by position; TryGet returns success as a bool and the tile
        /// through out, while Exists answers presence alone.
        /// </summary>
        bool TryGet(Position position, out ITile tile);

        IList<ITile> GetForQuadrant(QuadrantId quadrantId);

        void AllTilesPlaced();
        void PunchHole(IEnumerable<Position> positions, TileHoleState holeState);

        int HiddenTilesInQuadrant(QuadrantId quadrantId);
    }
}
