/*
 * Offers a subject the tiles themselves, by tile type. All returns every tile of type T that
 * survives RestrictTiles. InSight keeps the explored, walkable ones that meet the condition and
 * can be reached, and returns their positions. HiddenTilesInQuadrant is passed straight to the
 * tile service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class TilesEnvironment<TS> : TypeEnvironment<ITile, TS> where TS : ISubject
    {
        private readonly ITileService _tileService;

        public TilesEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService)
            : base(pathfinding, subject, tileService)
        {
            _tileService = tileService;
        }

        protected override IEnumerable<ITile> Extract(ITile tile)
        {
            yield return tile;
        }

        public override IEnumerable<T> All<T>()
        {
            // Exploration is not filtered here, so hidden tiles of type T are included.
            return RestrictTiles(TileService.GetTilesOfType<T>());
        }

        public int HiddenTilesInQuadrant(QuadrantId quadrantId)
        {
            return _tileService.HiddenTilesInQuadrant(quadrantId);
        }

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition)
        {
            // No cast is needed, because the condition applies directly to the typed tiles that
            // GetTilesOfType returns.
            return RestrictTiles(TileService.GetTilesOfType<T>())
                .Where(tile => tile.IsExplored && tile.HoleState.IsWalkable())
                .Where(condition)
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
