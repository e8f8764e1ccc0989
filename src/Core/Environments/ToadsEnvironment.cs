/*
 * Offers a subject the toad populations of ponds in its own quadrant. All yields the non-empty
 * toads of every explored ToadPondTile that survives RestrictTiles and the quadrant check. InSight
 * further requires the tile to be walkable, its toads to meet the condition and a path to exist,
 * and returns the tile positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;

namespace RALVALOR.Core.Environments
{
    public class ToadsEnvironment<TS> : TypeEnvironment<IToads, TS> where TS : ISubject
    {
        public ToadsEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) :
            base(pathfinding, subject, tileService)
        {
        }

        protected override IEnumerable<IToads> Extract(ITile tile)
        {
            yield return tile.Resources.Toads;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictTiles(TileService.GetTilesOfType<ToadPondTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Toads.IsEmpty)
                .Select(tile => (T) tile.Resources.Toads);
        }

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition)
        {
            // Filters run per tile in order, so the comparatively expensive PathExists call sees
            // only tiles that passed every earlier check. The cast to T happens during deferred
            // enumeration, so a T that does not fit throws there.
            return RestrictTiles(TileService.GetTilesOfType<ToadPondTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Toads.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition((T) tile.Resources.Toads))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
