/*
 * Gives a subject's view of locust hives on explored tiles inside the current restriction. All
 * casts each hive to the requested type. InSight returns the positions of hive tiles whose hive
 * passes the condition and to which a path exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class LocustHivesEnvironment<TS> : TypeEnvironment<ILocustHive, TS> where TS : ISubject
    {
        public LocustHivesEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(pathfinding, subject, tileService) { }

        protected override IEnumerable<ILocustHive> Extract(ITile tile)
        {
            if (tile.LocustHive.IsPresent)
            {
                yield return tile.LocustHive.Value;
            }
        }

        public override IEnumerable<T> All<T>() =>
            RestrictedTiles()
            .Where(tile => tile.LocustHive.IsPresent && tile.IsExplored)
            .Select(tile => (T)tile.LocustHive.Value);

        /// <summary>
        /// Unlike the resource views, this makes no walkable check, and only PathExists decides.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition) =>
            RestrictedTiles()
            .Where(tile => tile.LocustHive.IsPresent && tile.IsExplored)
            .Where(tile => condition((T)tile.LocustHive.Value))
            .Select(tile => tile.Position)
            .Where(to => Pathfinding.PathExists(to));
    }
}
