/*
 * Gives a subject's view of copper ore, starting from the tile service's copper ore tiles rather
 * than from every restricted tile. Both queries keep explored tiles in the subject's quadrant that
 * still hold ore. InSight also needs a walkable tile, a passing condition and an existing path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;

namespace RALVALOR.Core.Environments
{
    public class CopperOreEnvironment<TS> : TypeEnvironment<ICopperOre, TS> where TS : ISubject
    {
        public CopperOreEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(pathfinding, subject, tileService) { }

        /// <summary>
        /// Wraps the tile's ore in a one-element array even when the ore is empty.
        /// </summary>
        protected override IEnumerable<ICopperOre> Extract(ITile tile) => new[] { tile.Resources.CopperOre };

        public override IEnumerable<T> All<T>() => RestrictTiles(TileService.GetTilesOfType<CopperOreTile>())
            .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
            .Where(tile => tile.IsExplored && !tile.Resources.CopperOre.IsEmpty)
            .Select(tile => (T)tile.Resources.CopperOre);

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition) =>
            RestrictTiles(TileService.GetTilesOfType<CopperOreTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.CopperOre.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition((T)tile.Resources.CopperOre))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
    }
}
