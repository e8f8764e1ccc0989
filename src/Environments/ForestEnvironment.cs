/*
 * Gives a subject's view of trees on tiles inside the current restriction. It returns either every
 * explored tile's non-empty trees cast to the requested type, or the positions of such tiles that
 * are walkable, pass the condition and can be reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;

namespace RALVALOR.Core.Environments
{
    public class ForestEnvironment<TS> : TypeEnvironment<ITrees, TS> where TS : ISubject
    {
        public ForestEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(pathfinding, subject, tileService) { }

        /// <summary>
        /// Returns the tile's trees even when they are empty; only All and InSight skip empty
        /// stands.
        /// </summary>
        protected override IEnumerable<ITrees> Extract(ITile tile) => new[] { tile.Resources.Trees };

        public override IEnumerable<T> All<T>() => RestrictedTiles()
            .Where(tile => tile.IsExplored && !tile.Resources.Trees.IsEmpty)
            .Select(tile => (T)tile.Resources.Trees);

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition) =>
            RestrictedTiles()
                .Where(tile => tile.IsExplored && !tile.Resources.Trees.IsEmpty && tile.HoleState.IsWalkable())
                .Where(tile => condition((T)tile.Resources.Trees))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
    }
}
