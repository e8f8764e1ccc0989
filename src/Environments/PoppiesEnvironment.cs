/*
 * Finds poppies on poppy field tiles for a subject, using the base class's tile restriction and
 * pathfinding. All returns explored, non-empty poppy resources in the subject's quadrant; InSight
 * keeps only walkable tiles whose poppies pass the caller's condition and that the subject can
 * reach, and returns their positions.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class PoppiesEnvironment<TS> : TypeEnvironment<IPoppies, TS> where TS : ISubject
    {
        public PoppiesEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(
            pathfinding, subject, tileService)
        {
        }

        /// <summary>
        /// Each tile contributes exactly one entry, its poppy resource.
        /// </summary>
        protected override IEnumerable<IPoppies> Extract(ITile tile)
        {
            yield return tile.Resources.Poppies;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictTiles(TileService.GetTilesOfType<PoppyFieldTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Poppies.IsEmpty)
                .Select(tile => (T) tile.Resources.Poppies);
        }

        /// <summary>
        /// The reachability check comes last, so the path test only runs on tiles that passed every
        /// cheaper filter. The cast to T throws during enumeration if T does not fit the poppy
        /// resource.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(System.Func<T, bool> condition)
        {
            return RestrictTiles(TileService.GetTilesOfType<PoppyFieldTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Poppies.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition.Invoke((T) tile.Resources.Poppies))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
