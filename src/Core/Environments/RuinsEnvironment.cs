/*
 * Offers a subject the relics found in ruins within its own quadrant. All returns every non-empty
 * relic on an explored RuinTile that survives RestrictTiles and the quadrant check. InSight also
 * requires the tile to be walkable, its relic to meet the condition and a path to exist, and it
 * returns positions rather than relics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;

namespace RALVALOR.Core.Environments
{
    public class RuinsEnvironment<TS> : TypeEnvironment<IRelic, TS> where TS : ISubject
    {
        public RuinsEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(pathfinding, subject, tileService)
        {
        }

        protected override IEnumerable<IRelic> Extract(ITile tile)
        {
            yield return tile.Resources.Relic;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictTiles(TileService.GetTilesOfType<RuinTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Relic.IsEmpty)
                .Select(tile => (T) tile.Resources.Relic);
        }

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition)
        {
            // Each tile passes through the filters in order, so the path search runs only for
            // tiles that passed every cheaper check. Because the query is deferred, a T that the
            // relic cannot be cast to throws only when the result is enumerated.
            return RestrictTiles(TileService.GetTilesOfType<RuinTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Relic.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition((T) tile.Resources.Relic))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
