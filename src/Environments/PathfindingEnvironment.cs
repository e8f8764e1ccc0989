/*
 * Moves a subject across tiles and answers whether places are reachable. MovesFrom builds the
 * legal single steps from a position, and the greedy step, the A* search and the exploration
 * searches all draw on it. A step is legal when quadrant, subject and tile checks pass and
 * PathExists agrees; for agents PathExists adds water and light rules read from the behaviour
 * modifiers. Nothing is cached: each call reads the subject's current position and live tile,
 * water and light data.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using UnityEngine;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class PathfindingEnvironment<TS> : IPathfindingEnvironment where TS : ISubject
    {
        private readonly TS _subject;
        private readonly ITileService _tileService;
        private readonly Modifiers _modifiers;
        private readonly IFireLightClusterService _fireLightClusterService;
        private readonly IWaterService _waterService;

        public PathfindingEnvironment(TS subject, ITileService tileService, Modifiers modifiers,
            IFireLightClusterService fireLightClusterService, IWaterService waterService)
        {
            _subject = subject;
            _tileService = tileService;
            _modifiers = modifiers;
            _fireLightClusterService = fireLightClusterService;
            _waterService = waterService;
        }

        /// <summary>
        /// Greedy single step: picks the legal neighbour closest to the target by straight
        /// distance, with no look-ahead. Returns null when the subject is already there or has no
        /// legal move.
        /// </summary>
        public Movement? TryToMoveTowards(Position position)
        {
            if (position.Equals(_subject.CurrentPosition))
            {
                return null;
            }

            // Neighbours arrive in random order and OrderBy keeps that order among equal
            // distances, so ties are broken randomly; casting to Movement? lets FirstOrDefault
            // yield null rather than a default Movement.
            return MovesFrom(_subject.CurrentPosition)
                .OrderBy(p => p.To.DistanceTo(position))
                .Cast<Movement?>()
                .FirstOrDefault();
        }

        public Movement? NextTowards(IPositionable positionable)
        {
            return NextTowards(positionable.Positions);
        }

        public Movement? NextTowards(Position position)
        {
            return NextTowards(new[] {position});
        }

        /// <summary>
        /// Runs A* from the current position towards whichever target position it reaches,
        /// expanding nodes through MovesFrom, and returns only the first step.
        /// </summary>
        public Movement? NextTowards(IEnumerable<Position> positions)
        {
            return AStarPathfinder
                .Of(_subject.CurrentPosition, positions, MovesFrom)
                .FindNext();
        }

        public IEnumerable<Movement> Moves => MovesFrom(_subject.CurrentPosition);

        /// <summary>
        /// Positions without a tile count as explored.
        /// </summary>
        public bool IsExplored(Position position)
        {
            if (!_tileService.Exists(position))
            {
                return true;
            }

            return _tileService.Get(position).IsExplored;
        }

        /// <summary>
        /// Positions without a tile count as not hidden; otherwise only the Hidden exploration
        /// status qualifies.
        /// </summary>
        public bool IsHidden(Position position)
        {
            if (!_tileService.Exists(position))
            {
                return false;
            }

            return _tileService.Get(position).Exploration.Status == Models.Tiles.Exploration.TileExplorationStatus.Hidden;
        }

        /// <summary>
        /// Searches rings around the given positions outward from distance 1, stops at the first
        /// ring holding unexplored tiles the subject can reach, then heads for them with A*.
        /// Example: with reachable unexplored tiles only at distance 3, rings 1 and 2 add nothing
        /// and ring 3 fills the list. Returns null for an empty input.
        /// </summary>
        public Movement? NextTowardsClosestUnexplored(Position[] positions)
        {
            if (positions.Length == 0)
            {
                return null;
            }

            var range = 1;
            var unexplored = new List<Position>();
            while (true)
            {
                var hadTiles = false;
                foreach (var position in positions.AtDistance(range))
                {
                    if (_tileService.Exists(position))
                    {
                        hadTiles = true;
                        if (!_tileService.Get(position).IsExplored && PathExists(position))
                        {
                            unexplored.Add(position);
                        }
                    }
                }

                // A ring with no existing tile ends the search with null; without this check the
                // loop would not stop when no reachable unexplored tile is left.
                if (!hadTiles)
                {
                    return null;
                }

                if (unexplored.Count > 0)
                {
                    return NextTowards(unexplored);
                }

                range++;
            }
        }

        /// <summary>
        /// Uses the same ring search as NextTowardsClosestUnexplored, collecting tiles that are not
        /// explored and that the subject can reach.
        /// </summary>
        public Movement? NextTowardsClosestHidden(Position[] positions)
        {
            if (positions.Length == 0)
            {
                return null;
            }

            var range = 1;
            var hidden = new List<Position>();
            while (true)
            {
                var hadTiles = false;
                foreach (var position in positions.AtDistance(range))
                {
                    if (_tileService.Exists(position))
                    {
                        hadTiles = true;
                        if (!_tileService.Get(position).IsExplored && PathExists(position))
                        {
                            hidden.Add(position);
                        }
                    }
                }

                if (!hadTiles)
                {
                    return null;
                }

                if (hidden.Count > 0)
                {
                    return NextTowards(hidden);
                }

                range++;
            }
        }

        public bool PathExists(Position to)
        {
            var from = _subject.CurrentPosition;
            return PathExists(from, to);
        }

        /// <summary>
        /// Equal positions are reachable; a subject on a non-walkable tile may go anywhere; a
        /// non-walkable target is refused. After that the water rule and then the light rule may
        /// decide, and if neither applies the answer is true. isForMove is set for single steps and
        /// only affects the water rule.
        /// </summary>
        private bool PathExists(Position from, Position to, bool isForMove = false)
        {
            if (from.Equals(to))
            {
                return true;
            }

            var fromTile = _tileService.Get(from);
            var toTile = _tileService.Get(to);

            if (!fromTile.HoleState.IsWalkable())
            {
                return true;
            }

            if (!toTile.HoleState.IsWalkable())
            {
                return false;
            }

            if (MustTakeWaterLevelsIntoAccount(fromTile, toTile, isForMove, out var pathExists1))
            {
                return pathExists1;
            }

            if (MustTakeStayInLightIntoAccount(fromTile, toTile, out var pathExists2))
            {
                return pathExists2;
            }

            return true;
        }

        /// <summary>
        /// A neighbour is a legal step only if it has a tile, lies in a quadrant the subject may
        /// use, and the subject, the tile and PathExists all accept it; each accepted step becomes
        /// a Movement built by the tile service.
        /// </summary>
        private IEnumerable<Movement> MovesFrom(Position from)
        {
            return from.RandomNeighbouringPositions
                .Where(_tileService.Exists)
                .Where(to =>
                {
                    var tile = _tileService.Get(to);
                    return _subject.QuadrantMatches(tile.QuadrantId)
                           && _subject.CanMoveTo(to)
                           && tile.CanBeMovedOnBy<TS>()
                           && PathExists(from, to, isForMove: true);
                })
                .Select(to => _tileService.Move(_subject, from, to));
        }

        /// <summary>
        /// Only agents under the StayOutOfWater modifier are affected. A wet start may go to dry
        /// land, or to water when this is a single step and every neighbour is wet; otherwise a wet
        /// target is refused, and two dry tiles must share a land cluster. Example: dry to wet
        /// gives false; wet to wet with a dry neighbour also gives false. Returning false leaves
        /// the decision to later rules.
        /// </summary>
        private bool MustTakeWaterLevelsIntoAccount(ITile fromTile, ITile toTile, bool isForMove, out bool pathExists)
        {
            pathExists = false;
            if (!(_subject is Agent))
            {
                return false;
            }

            if (!_modifiers.Agent.Behaviour.StayOutOfWater)
            {
                return false;
            }

            // Any water level above zero counts as wet.
            var fromIsInWater = (int) fromTile.TileWater.WaterLevel > 0;
            var toIsInWater = (int) toTile.TileWater.WaterLevel > 0;
            if (fromIsInWater)
            {
                if (!toIsInWater || (isForMove && IsSurroundedByWater(fromTile)))
                {
                    pathExists = true;
                    return true;
                }
            }

            if (toIsInWater)
            {
                pathExists = false;
                return true;
            }

            if (!_waterService.IsInSameLandCluster(fromTile.Position, toTile.Position))
            {
                pathExists = false;
                return true;
            }

            return false;
        }

        private bool IsSurroundedByWater(ITile tile)
        {
            return tile.NeighbouringTilesExclusive.All(n => (int) n.TileWater.WaterLevel > 0);
        }

        /// <summary>
        /// Agents allowed to ignore light always pass. Under StayInLight, a start tile without fire
        /// light, or with any torch light, allows every target; a start tile lit only by fire needs
        /// the target in the same fire-light cluster. Non-agents and agents without the modifier
        /// leave the answer to PathExists, which then allows the path.
        /// </summary>
        private bool MustTakeStayInLightIntoAccount(ITile fromTile, ITile toTile, out bool pathExists)
        {
            pathExists = false;
            var agent = _subject as Agent;
            if (agent == null)
            {
                return false;
            }

            if (agent.CanIgnoreStayInLight)
            {
                pathExists = true;
                return true;
            }

            if (_modifiers.Agent.Behaviour.StayInLight)
            {
                if (fromTile.Lightable.FireLightIntensity == 0)
                {
                    pathExists = true;
                }
                else if (fromTile.Lightable.TorchLightIntensity > 0)
                {
                    pathExists = true;
                }
                else
                {
                    pathExists = _fireLightClusterService.IsInSameCluster(fromTile.Position, toTile.Position);
                }

                return true;
            }

            return false;
        }
    }
}
