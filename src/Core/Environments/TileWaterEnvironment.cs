/*
 * Offers a subject the water state of tiles. All yields the water of every explored tile from
 * RestrictedTiles. InSight keeps walkable tiles whose water meets the condition and that can be
 * reached by a path, and returns their positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Water;

namespace RALVALOR.Core.Environments
{
    public class TileWaterEnvironment<TS> : TypeEnvironment<ITileWater, TS> where TS : ISubject
    {
        public TileWaterEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) :
            base(pathfinding, subject, tileService)
        {
        }

        protected override IEnumerable<ITileWater> Extract(ITile tile)
        {
            yield return tile.TileWater;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictedTiles()
                .Where(tile => tile.IsExplored)
                .Select(tile => (T) tile.TileWater);
        }

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition)
        {
            // Unlike the ruins and toads queries, neither query here checks the subject's
            // quadrant. The path check comes last so it runs only on candidates that passed the
            // other filters.
            return RestrictedTiles()
                .Where(tile => tile.IsExplored && tile.HoleState.IsWalkable())
                .Where(tile => condition((T) tile.TileWater))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
