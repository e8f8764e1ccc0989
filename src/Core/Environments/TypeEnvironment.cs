using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Environments
{
    public abstract class TypeEnvironment<TT, TS> : ITypeEnvironment<TT, TS> where TS : ISubject
    {
        protected readonly IPathfindingEnvironment Pathfinding;
        private IPositionRestriction _restriction;
        protected readonly ITileService TileService;
        
        protected TypeEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService)
        {
            Pathfinding = pathfinding;
            Subject = subject;
            TileService = tileService;
        }

        private IEnumerable<TT> CurrentObjects
        {
            get
            {
                var restriction = Restriction;
                return restriction == null || restriction.Contains(Subject.CurrentPosition)
                    ? Extract(TileService.Get(Subject.CurrentPosition))
                    : Enumerable.Empty<TT>();
            }
        }

        protected abstract IEnumerable<TT> Extract(ITile tile);

        public abstract IEnumerable<T> All<T>() where T : TT;

        public TS Subject { get; }

        public bool IsOn<T>() where T : TT
        {
            return IsOn<T>(_ => true);
        }

        public bool IsOn<T>(Func<T, bool> condition) where T : TT
        {
            return CurrentObjects.OfType<T>().Any(condition);
        }

        public void DoOn<T>(Action<T> action) where T : TT
        {
            DoOn<T>(_ => true, action);
        }

        public void DoOn<T>(Func<T, bool> condition, Action<T> action) where T : TT
        {
            var suitableObject = CurrentObjects.OfType<T>().Where(condition).FirstOrDefault();

            if (suitableObject is null)
            {
                throw new ArgumentException(nameof(T),
                    $"None of the current objects is of type {typeof(T).Name} and matches the condition. There are {CurrentObjects.Count()} entities at {Subject.CurrentPosition}");
            }

            action.Invoke(suitableObject);
        }

        public Movement? NextTowards<T>() where T : TT
        {
            return NextTowards<T>(_ => true);
        }

        public Movement? NextTowards<T>(Func<T, bool> condition) where T : TT
        {
            return Pathfinding.NextTowards(InSight(condition));
        }

        public Movement? NextTowards<T>(Func<T, bool> condition, Func<Position, int> distanceFunc) where T : TT
        {
            var positions = InSight(condition).ToArray();
            var min = positions.Min(distanceFunc);
            return Pathfinding.NextTowards(positions.Where(p => distanceFunc(p) == min));
        }

        public Movement? NextTowardsClosestUnexploredFrom<T>() where T : TT
        {
            return Pathfinding.NextTowardsClosestUnexplored(InSight<T>().ToArray());
        }

        public Movement? NextTowardsClosestHiddenFrom<T>() where T : TT
        {
            return Pathfinding.NextTowardsClosestHidden(InSight<T>().ToArray());
        }

        public bool IsInSight<T>() where T : TT
        {
            return InSight<T>().Any();
        }

        public bool IsInSight<T>(Func<T, bool> condition) where T : TT
        {
            return InSight(condition).Any();
        }

        private IEnumerable<Position> InSight<T>() where T : TT
        {
            return InSight<T>(_ => true);
        }

        protected abstract IEnumerable<Position> InSight<T>(Func<T, bool> condition) where T : TT;

        public ITypeEnvironment<TT, TS> WithRestriction(IPositionRestriction restriction)
        {
            _restriction = restriction;
            return this;
        }

        protected IEnumerable<T> RestrictTiles<T>(IEnumerable<T> tiles) where T : ITile
        {
            var restriction = Restriction;
            return restriction is null ? tiles : tiles.Where(tile => restriction.Contains(tile.Position));
        }

        protected IEnumerable<Position> Restrict(IEnumerable<Position> positions)
        {
            var restriction = Restriction;
            return restriction is null ? positions : positions.Where(position => restriction.Contains(position));
        }

        protected IEnumerable<ITile> RestrictedTiles()
        {
            var restriction = Restriction;

            if (restriction != null)
            {
                return restriction.Positions
                    .Where(TileService.Exists)
                    .Select(TileService.Get)
                    .Where(tile => Subject.QuadrantMatches(tile.QuadrantId));
            }

            return Subject.IsAssignedToQuadrant
                ? TileService.GetForQuadrant(Subject.QuadrantId)
                : TileService.Tiles;
        }

        protected IEnumerable<T> Restrict<T>(IEnumerable<T> positionables) where T : IPositionable
        {
            var restriction = Restriction;

            return restriction is null
                ? positionables
                : positionables.Where(positionable =>
                    positionable.Positions.Any(position => restriction.Contains(position)));
        }

        private IPositionRestriction Restriction
        {
            get
            {
                var r = _restriction;
                _restriction = null;
                return r;
            }
        }
    }
}
