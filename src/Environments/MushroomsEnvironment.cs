/*
 * Finds mushroom patches on mushroom swamp tiles for a subject, on top of the base class's tile
 * restriction and pathfinding. All lists explored, non-empty patches in the subject's quadrant;
 * InSight narrows those to walkable tiles whose patch passes the caller's condition and that the
 * subject can reach, returning their positions.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class MushroomsEnvironment<TS> : TypeEnvironment<IMushrooms, TS> where TS : ISubject
    {
        public MushroomsEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(
            pathfinding, subject, tileService)
        {
        }

        /// <summary>
        /// Each tile contributes exactly one entry, its mushroom resource.
        /// </summary>
        protected override IEnumerable<IMushrooms> Extract(ITile tile)
        {
            yield return tile.Resources.Mushrooms;
        }

        public override IEnumerable<T> All<T>()
        {
            return RestrictTiles(TileService.GetTilesOfType<MushroomSwampTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Mushrooms.IsEmpty)
                .Select(tile => (T) tile.Resources.Mushrooms);
        }

        /// <summary>
        /// Filters run from cheap to costly, so Pathfinding.PathExists only runs for tiles that
        /// passed every other test. The cast to T throws when the query is enumerated if T is not
        /// compatible with the mushroom resource.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(System.Func<T, bool> condition)
        {
            return RestrictTiles(TileService.GetTilesOfType<MushroomSwampTile>())
                .Where(tile => Subject.QuadrantMatches(tile.QuadrantId))
                .Where(tile => tile.IsExplored && !tile.Resources.Mushrooms.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition.Invoke((T) tile.Resources.Mushrooms))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
