/*
 * Finds rock deposits on rock tiles for a subject, using the base class's tile restriction and
 * pathfinding. All yields explored, non-empty rock resources in the subject's quadrant; InSight
 * additionally requires a walkable tile, a passing caller condition and a reachable position, and
 * returns those positions.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class RocksEnvironment<TS> : TypeEnvironment<IRocks, TS> where TS : ISubject
    {
        public RocksEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(
            pathfinding, subject, tileService)
        {
        }

        /// <summary>
        /// Each tile contributes exactly one entry, its rock resource.
        /// </summary>
        protected override IEnumerable<IRocks> Extract(ITile tile)
        {
            yield return tile.Resources.Rocks;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictTiles(TileService.GetTilesOfType<RockTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Rocks.IsEmpty)
                .Select(tile => (T) tile.Resources.Rocks);
        }

        /// <summary>
        /// Reachability is checked only after all cheaper filters pass, so PathExists runs on as
        /// few tiles as possible. The cast to T throws during enumeration if T does not match the
        /// rock resource.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(System.Func<T, bool> condition)
        {
            return RestrictTiles(TileService.GetTilesOfType<RockTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Rocks.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition.Invoke((T) tile.Resources.Rocks))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
