/*
 * Gives a subject's view of the animals on tiles inside the current restriction. It returns either
 * every animal of a requested type or the positions of tiles that hold a matching animal the
 * subject can reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class AnimalsEnvironment<TS> : TypeEnvironment<IAnimal, TS> where TS : ISubject
    {
        public AnimalsEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService) : base(pathfinding, subject, tileService) { }

        protected override IEnumerable<IAnimal> Extract(ITile tile) => tile.Animals;

        public override IEnumerable<T> All<T>() =>
            RestrictedTiles()
                .Where(tile => tile.Animals.Count > 0)
                .SelectMany(tile => tile.Animals.OfType<T>());

        /// <summary>
        /// Cheap tile checks run before the condition and before PathExists. Pathfinding therefore
        /// runs only for walkable tiles that hold at least one animal of type T passing the
        /// condition.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition) =>
            RestrictedTiles()
                .Where(tile => tile.Animals.Count > 0 && tile.HoleState.IsWalkable())
                .Where(tile => tile.Animals.OfType<T>().Any(condition))
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
    }
}
