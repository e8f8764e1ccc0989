using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RALVALOR.Core.Pathfinding
{
    /// <summary>
    ///     A* search over hex positions: from a start to the closest of some targets, with the moves (and their
    ///     durations as costs) given by a function of the position moved from.
    /// </summary>
    public class AStarPathfinder
    {
        // search collections are reused per thread, so that the many searches per tick allocate nothing new
        private static ThreadLocal<SearchBuffers> _buffers = new ThreadLocal<SearchBuffers>(() => new SearchBuffers());

        private readonly Position _from;
        private readonly Position[] _targets;
        private readonly Func<Position, IEnumerable<Movement>> _movesFunc;

        private AStarPathfinder(Position from, Position[] targets, Func<Position, IEnumerable<Movement>> movesFunc)
        {
            _from = from;
            _targets = targets;
            _movesFunc = movesFunc;
        }

        public static AStarPathfinder Of(Position from, IEnumerable<Position> targets,
            Func<Position, IEnumerable<Movement>> movesFunc)
        {
            return new AStarPathfinder(from, targets.ToArray(), movesFunc);
        }

        public static void Dispose()
        {
            _buffers = new ThreadLocal<SearchBuffers>(() => new SearchBuffers());
        }

        /// <summary>
        ///     The first move on the way to the closest target (or, if none can be reached, to the closest position
        ///     to them that can), null if there is nothing to move.
        /// </summary>
        public Movement? FindNext()
        {
            var path = Find(true);
            return path.Count > 0 ? path[0] : null;
        }

        /// <summary>
        ///     The moves of the cheapest path to one of the targets; empty if the start is a target or no target can be
        ///     reached, unless <paramref name="toClosestIfUnreachable" />: then the path to the reachable position
        ///     closest to the targets.
        /// </summary>
        public List<Movement> Find(bool toClosestIfUnreachable)
        {
            var path = new List<Movement>();
            if (_targets.Length == 0)
            {
                return path;
            }

            var buffers = _buffers.Value;
            buffers.Clear();
            var targets = buffers.Targets;
            targets.UnionWith(_targets);

            var closest = _from;
            var closestDistance = DistanceToTargets(_from);
            buffers.Costs[_from] = 0;
            Enqueue(buffers, _from, 0, closestDistance);

            var reached = false;
            while (buffers.Open.Count > 0)
            {
                var entry = buffers.Open.Min;
                buffers.Open.Remove(entry);
                var current = buffers.Positions[entry.Order];
                if (!buffers.Closed.Add(current))
                {
                    continue;
                }

                if (targets.Contains(current))
                {
                    closest = current;
                    reached = true;
                    break;
                }

                var distance = entry.Distance;
                if (distance < closestDistance)
                {
                    closest = current;
                    closestDistance = distance;
                }

                foreach (var movement in _movesFunc(current))
                {
                    var to = movement.To;
                    if (buffers.Closed.Contains(to))
                    {
                        continue;
                    }

                    var cost = buffers.Costs[current] + movement.Duration;
                    if (buffers.Costs.TryGetValue(to, out var knownCost) && knownCost <= cost)
                    {
                        continue;
                    }

                    buffers.Costs[to] = cost;
                    buffers.CameBy[to] = movement;
                    Enqueue(buffers, to, cost, cost + DistanceToTargets(to));
                }
            }

            if (!reached && !toClosestIfUnreachable)
            {
                return path;
            }

            for (var position = closest; !position.Equals(_from); position = buffers.CameBy[position].From)
            {
                path.Add(buffers.CameBy[position]);
            }

            path.Reverse();
            return path;
        }

        private int DistanceToTargets(Position position)
        {
            var min = int.MaxValue;
            foreach (var target in _targets)
            {
                min = Math.Min(min, position.DistanceTo(target));
            }

            return min;
        }

        private static void Enqueue(SearchBuffers buffers, Position position, int cost, int estimate)
        {
            // ties go to the entry closer to the targets, then to the older one
            buffers.Open.Add(new OpenEntry(estimate, estimate - cost, buffers.Positions.Count));
            buffers.Positions.Add(position);
        }

        private readonly struct OpenEntry : IComparable<OpenEntry>
        {
            public readonly int Estimate;
            public readonly int Distance;
            public readonly int Order;

            public OpenEntry(int estimate, int distance, int order)
            {
                Estimate = estimate;
                Distance = distance;
                Order = order;
            }

            public int CompareTo(OpenEntry other)
            {
                var byEstimate = Estimate.CompareTo(other.Estimate);
                if (byEstimate != 0)
                {
                    return byEstimate;
                }

                var byDistance = Distance.CompareTo(other.Distance);
                return byDistance != 0 ? byDistance : Order.CompareTo(other.Order);
            }
        }

        private class SearchBuffers
        {
            public readonly HashSet<Position> Targets = new HashSet<Position>();
            public readonly Dictionary<Position, int> Costs = new Dictionary<Position, int>();
            public readonly Dictionary<Position, Movement> CameBy = new Dictionary<Position, Movement>();
            public readonly HashSet<Position> Closed = new HashSet<Position>();
            public readonly SortedSet<OpenEntry> Open = new SortedSet<OpenEntry>();
            public readonly List<Position> Positions = new List<Position>();

            public void Clear()
            {
                Targets.Clear();
                Costs.Clear();
                CameBy.Clear();
                Closed.Clear();
                Open.Clear();
                Positions.Clear();
            }
        }
    }
}
