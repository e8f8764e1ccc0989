/*
 * Builds a tile map into shared dictionaries keyed by Position: tile type, style, resource amount,
 * antelope herds and heights. GenerateAsync runs a fixed pipeline. The subclass places forests,
 * forest and tree counts are checked against values derived from the parameters, resource clusters
 * and herds go into the center and outpost quadrants, then the subclass places plains, the plains
 * around the map center get a random Style2 patch, and the subclass computes heights. Every step
 * runs through DoIfNotFailed, so once a step sets FailureReason the later steps are skipped, and
 * callers read HasFailed and FailureReason afterwards. Resource clusters are found by random
 * attempts wrapped in Retry, and a cluster is accepted only where it and its surroundings are
 * untaken and outside the plain radius around the center.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;
using RandomExtensions = RALVALOR.Core.Util.Randomness.RandomExtensions;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Maps.Generators
{
    /// <summary>
    /// Subclasses supply forests, plains, heights, mountains and extra stats; all results live on
    /// the instance and are reset at the start of each generation.
    /// </summary>
    public abstract class MapGeneratorBase : IMapGenerator
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MapGeneratorBase));

        /// <summary>
        /// Holds one list per TileType value, created up front so PlaceTile can index any type
        /// without a key check. PlaceTile keeps it in step with Types, and ClearResults empties the
        /// lists but keeps the keys.
        /// </summary>
        public readonly IDictionary<TileType, List<Position>> PositionsPerType =
            Util.Enums.GetValues<TileType>().ToDictionary(key => key, _ => new List<Position>());

        /// <summary>
        /// A key in Types means the position is taken; IsFree and every count helper depend on
        /// this. PlaceTile writes Styles and Resources together with Types, so any position in
        /// Types also has a Styles and a Resources entry.
        /// </summary>
        public IDictionary<Position, TileType> Types { get; } = new Dictionary<Position, TileType>();
        public IDictionary<Position, TileStyle> Styles { get; } = new Dictionary<Position, TileStyle>();
        public IDictionary<Position, int> Resources { get; } = new Dictionary<Position, int>();
        public IDictionary<Position, HerdSize> AntelopeHerds { get; } = new Dictionary<Position, HerdSize>();
        /// <summary>
        /// Filled only through SetHeightLevel, which accepts each position once.
        /// </summary>
        public IDictionary<Position, float> HeightMap { get; } = new Dictionary<Position, float>();

        private readonly IMapShapeService _mapShapeService;
        protected readonly MapGeneratorParameter Parameter;
        private readonly Balancing _balancing;

        /// <summary>
        /// These are the steps subclasses fill in. AddPlainStyle2PatchAtCenter later indexes Types
        /// and Styles directly for every position within twice the plain radius of the center, so
        /// after PlacePlains all those positions must have a tile or the lookup throws.
        /// </summary>
        protected abstract string GetExtraStats();
        protected abstract void CalculateHeights();
        protected abstract void PlaceForests();
        protected abstract void PlacePlains();
        /// <summary>
        /// Takes the same kind of optional conditions callback that CanBePlacedAt evaluates.
        /// </summary>
        public abstract void PlaceMountain(int length,
            System.Func<IShape, IList<Position>, bool> conditions = null);

        /// <summary>
        /// Read through the service on each access rather than cached.
        /// </summary>
        protected IMapShape MapShape => _mapShapeService.Shape;

        protected MapGeneratorBase(IMapShapeService mapShapeService, MapGeneratorParameter parameter, Balancing balancing)
        {
            _mapShapeService = mapShapeService;
            Parameter = parameter;
            _balancing = balancing;
        }

        /// <summary>
        /// Runs after ClearResults and outside DoIfNotFailed, right before PlaceForests.
        /// </summary>
        protected virtual void OnBeforeGenerate()
        {
        }

        /// <summary>
        /// All the work happens on the first MoveNext, because there is no intermediate yield. The
        /// forest and tree checks run directly after PlaceForests, before any resource or plain
        /// exists. CheckConditions runs both before and after PlaceResources. Stats are logged only
        /// when nothing failed, because that step is also wrapped in DoIfNotFailed.
        /// </summary>
        public IEnumerator GenerateAsync()
        {
            // Resets FailureReason to empty first, so HasFailed starts false for this run even if
            // an earlier run failed.
            ClearResults();
            var stopwatch = Stopwatch.StartNew();
            OnBeforeGenerate();
            DoIfNotFailed(PlaceForests);
            DoIfNotFailed(() => CheckForestTilesAroundCenterCondition(TileStyle.Style1));
            DoIfNotFailed(() => CheckForestTilesAroundCenterCondition(TileStyle.Style2));
            DoIfNotFailed(CheckTreesAroundCenterCondition);
            DoIfNotFailed(CheckTreesAroundTheFireWithinOuterRadiusCondition);
            DoIfNotFailed(CheckTreesInCenterQuadrantCondition);
            DoIfNotFailed(() => CheckForestTilesInCenterQuadrantCondition(TileStyle.Style1));
            DoIfNotFailed(() => CheckForestTilesInCenterQuadrantCondition(TileStyle.Style2));
            DoIfNotFailed(CheckConditions);
            DoIfNotFailed(PlaceResources);
            DoIfNotFailed(CheckConditions);
            DoIfNotFailed(PlacePlains);
            DoIfNotFailed(AddPlainStyle2PatchAtCenter);
            DoIfNotFailed(CalculateHeights);
            DoIfNotFailed(() =>
            {
                stopwatch.Stop();
                LogStats(stopwatch.ElapsedMilliseconds);
            });
            yield break;
        }

        /// <summary>
        /// Drives the enumerator to its end with IterateAll, so the whole pipeline runs before this
        /// returns.
        /// </summary>
        public void Generate()
        {
            EnumeratorExtensions.IterateAll(GenerateAsync());
        }

        /// <summary>
        /// Failure is checked only before the action starts. An action that sets FailureReason
        /// partway through still runs to its end.
        /// </summary>
        protected void DoIfNotFailed(System.Action action)
        {
            if (!HasFailed)
            {
                action();
            }
        }

        /// <summary>
        /// Failure is signalled only through FailureReason. Both null (before the first run) and
        /// empty mean no failure.
        /// </summary>
        public bool HasFailed => !string.IsNullOrEmpty(FailureReason);
        public string FailureReason { get; protected set; }

        /// <summary>
        /// The occupancy check comes before any write, so a rejected call leaves the four
        /// collections consistent. Nothing here checks that the position lies on the map shape.
        /// </summary>
        protected void PlaceTile(TileType type, TileStyle style, int resources, Position at)
        {
            if (Types.ContainsKey(at))
            {
                throw new System.ArgumentException($"Can not place {type} at {at}, position is {Types[at]}");
            }

            PositionsPerType[type].Add(at);
            Types.Add(at, type);
            Styles.Add(at, style);
            Resources.Add(at, resources);
        }

        /// <summary>
        /// Each position may get a height at most once per instance; a second call for the same
        /// position throws.
        /// </summary>
        protected void SetHeightLevel(Position at, float heightLevel)
        {
            if (HeightMap.ContainsKey(at))
            {
                throw new System.ArgumentException(
                    $"Can not set water level at {at}, position is {HeightMap[at]}");
            }

            HeightMap.Add(at, heightLevel);
        }

        /// <summary>
        /// Chooses the cluster finder by tile type. Rock, CopperOre and Ruin each get their own
        /// shape, MushroomSwamp, PoppyField and ToadPond share the grown cluster, and any other
        /// type throws. A null conditions callback is replaced by one that accepts everything.
        /// </summary>
        private void PlaceResources(QuadrantId quadrantId, IMapGeneratorResourceParameter parameter,
            System.Func<IShape, IList<Position>, bool> conditions = null)
        {
            conditions ??= (shape, _) => true;
            IList<Position> positions;
            switch (parameter.Type)
            {
                case TileType.Rock:
                    positions = RandomRockPositions(quadrantId, parameter, conditions);
                    break;
                case TileType.MushroomSwamp:
                    positions = RandomAdjacentPositions(quadrantId, parameter, conditions);
                    break;
                case TileType.PoppyField:
                    positions = RandomAdjacentPositions(quadrantId, parameter, conditions);
                    break;
                case TileType.ToadPond:
                    positions = RandomAdjacentPositions(quadrantId, parameter, conditions);
                    break;
                case TileType.CopperOre:
                    positions = RandomCopperOrePositions(quadrantId, parameter, conditions);
                    break;
                case TileType.Ruin:
                    positions = RandomRuinPosition(quadrantId, parameter, conditions);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(parameter.Type), parameter.Type,
                        "can not be placed as resource");
            }

            // Every finder returns through Retry, and Retry returns null only after FailureReason
            // has been set. This guard is therefore what keeps ForEach from running on a null
            // list.
            DoIfNotFailed(() =>
            {
                positions.ForEach(p =>
                {
                    // Each tile in the cluster draws its own amount, so tiles in one cluster can
                    // hold different amounts; all resource tiles get Style1.
                    PlaceTile(parameter.Type, TileStyle.Style1,
                        Random.Range(parameter.NumberOfResourcesMin, parameter.NumberOfResourcesMax + 1), p);
                });
            });
        }

        /// <summary>
        /// Candidates are the free positions of the quadrant that satisfy the parameter's distance
        /// rule from the quadrant center. A random seed is picked, then the cluster grows one
        /// random candidate at a time from among the neighbours of tiles already in it, until it
        /// holds ClusterSize tiles. For example, with ClusterSize 3: seed A, then a candidate
        /// neighbour B of A, then any candidate neighbour of A or B not yet taken. A ClusterSize of
        /// 1 or less yields just the seed.
        /// </summary>
        private IList<Position> RandomAdjacentPositions(QuadrantId quadrantId, IMapGeneratorResourceParameter parameter,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            // The same list instance is cleared and refilled on every attempt and is the one
            // finally returned.
            var result = new List<Position>();
            return Retry(nameof(RandomAdjacentPositions), () =>
            {
                var positions = MapShape.GetQuadrant(quadrantId).Positions
                    .Where(IsFree)
                    .Where(p => parameter.HasCorrectDistanceFromCenter(MapShape.GetQuadrant(quadrantId).Center, p))
                    .ToHashSet();

                var position = positions.TakeRandomOne();
                if (position == null)
                {
                    // Retry keeps calling this lambda after it returns null, so an empty candidate
                    // set fails every attempt. Retry's own message then replaces this one.
                    FailureReason = "Could not find initial adjacent position";
                    return null;
                }

                result.Clear();
                result.Add(position);

                while (result.Count < parameter.ClusterSize)
                {
                    // Returning null when growth gets stuck makes Retry start over from a new
                    // random seed.
                    var nextPosition = result
                        .SelectMany(p => p.NeighbouringPositions)
                        .Where(positions.Contains)
                        .Where(p => !result.Contains(p))
                        .Distinct()
                        .TakeRandomOne();
                    if (nextPosition == null)
                    {
                        return null;
                    }

                    result.Add(nextPosition);
                }

                if (!CanBePlacedAt(MapShape.GetQuadrant(quadrantId), result, conditions))
                {
                    return null;
                }

                return result;
            });
        }

        /// <summary>
        /// Calls the attempt up to 100 times and returns the first non-null result. If generation
        /// has already failed, it returns default without trying. When all attempts fail it sets
        /// FailureReason, so a null result from here always comes with HasFailed set.
        /// </summary>
        private T Retry<T>(string methodName, System.Func<T> method)
        {
            if (HasFailed)
            {
                return default;
            }

            for (var i = 0; i < 100; i++)
            {
                var tryResult = method();
                if (tryResult != null)
                {
                    return tryResult;
                }
            }

            FailureReason = $"{methodName} could not return";
            return default;
        }

        /// <summary>
        /// Places a single tile. The random candidate is kept only if all six of its neighbours
        /// pass IsFree; otherwise the attempt is retried.
        /// </summary>
        private IList<Position> RandomRuinPosition(QuadrantId quadrantId, IMapGeneratorResourceParameter parameter,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            var result = new List<Position>();
            return Retry(nameof(RandomRuinPosition), () =>
            {
                result.Clear();
                var positions = MapShape.GetQuadrant(quadrantId).Positions
                    .Where(IsFree)
                    .Where(p => parameter.HasCorrectDistanceFromCenter(MapShape.GetQuadrant(quadrantId).Center, p))
                    .ToHashSet();

                var position = positions.TakeRandomOne();
                if (position == null)
                {
                    FailureReason = "Could not find initial ruin position";
                    return null;
                }

                // IsFree on each neighbour also requires that neighbour's own six neighbours to be
                // on the map and untaken. In effect every position within two steps of the ruin
                // must be on the map and untaken.
                if (position.NeighbouringPositions.Count(IsFree) != 6)
                {
                    return null;
                }

                result.Add(position);

                if (!CanBePlacedAt(MapShape.GetQuadrant(quadrantId), result, conditions))
                {
                    return null;
                }

                return result;
            });
        }

        /// <summary>
        /// Takes positions from the lazy AdjacentCopperOrePositions sequence until ClusterSize is
        /// reached; the break stops the iterator, so later shape steps are not computed. That
        /// sequence yields at most four positions, so a ClusterSize above four can never be met.
        /// </summary>
        private IList<Position> RandomCopperOrePositions(QuadrantId quadrantId, IMapGeneratorResourceParameter parameter,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            var result = new List<Position>();
            return Retry(nameof(RandomCopperOrePositions), () =>
            {
                result.Clear();
                var positions = MapShape.GetQuadrant(quadrantId).Positions
                    .Where(IsFree)
                    .Where(p => parameter.HasCorrectDistanceFromCenter(MapShape.GetQuadrant(quadrantId).Center, p))
                    .ToHashSet();

                var position = positions.TakeRandomOne();
                if (position == null)
                {
                    FailureReason = "Could not find initial Copper ore position";
                    return null;
                }

                foreach (var p in AdjacentCopperOrePositions(position, positions.Contains))
                {
                    result.Add(p);
                    if (result.Count == parameter.ClusterSize)
                    {
                        break;
                    }
                }

                if (result.Count < parameter.ClusterSize)
                {
                    return null;
                }

                if (!CanBePlacedAt(MapShape.GetQuadrant(quadrantId), result, conditions))
                {
                    return null;
                }

                return result;
            });
        }

        /// <summary>
        /// Builds a compact shape step by step, yielding each position as it is added and stopping
        /// early when a step has no candidate. The steps are the seed, then its Left or Right, then
        /// an UpRight of either tile that touches both, forming a triangle, then the free neighbour
        /// that touches the most of the three. The predicate is membership in the caller's
        /// candidate set.
        /// </summary>
        private IEnumerable<Position> AdjacentCopperOrePositions(Position position, System.Func<Position, bool> predicate)
        {
            var result = new HashSet<Position> {position};
            yield return position;

            // At this point the set holds only the seed, so this picks between the seed's Left and
            // Right neighbours.
            var leftAndRightPosition =
                result.SelectMany(p => new List<Position> {p.Left, p.Right}).Where(predicate).TakeRandomOne();
            if (leftAndRightPosition == null)
            {
                yield break;
            }

            result.Add(leftAndRightPosition);
            yield return leftAndRightPosition;

            // Requiring distance 1 to every current tile means only a tile touching both earlier
            // tiles passes.
            var upRightPosition = result
                .Select(p => p.UpRight)
                .Where(predicate)
                .Where(p => !result.Contains(p))
                .Where(p => result.All(r => p.DistanceTo(r) == 1))
                .TakeRandomOne();
            if (upRightPosition == null)
            {
                yield break;
            }

            result.Add(upRightPosition);
            yield return upRightPosition;

            // Scores each outside neighbour by how many cluster tiles it touches and picks
            // randomly among the best-scoring ones.
            var neighboursPosition = result
                .SelectMany(p => p.NeighbouringPositions)
                .Where(IsFree)
                .Where(predicate)
                .Where(p => !result.Contains(p))
                .SelectMax(p => result.Count(r => p.DistanceTo(r) == 1))
                .TakeRandomOne();
            if (neighboursPosition == null)
            {
                yield break;
            }

            result.Add(neighboursPosition);
            yield return neighboursPosition;
        }

        /// <summary>
        /// Same attempt pattern as the copper ore finder, but uses the rock shape, which yields up
        /// to five positions. A ClusterSize above five can therefore never be met.
        /// </summary>
        private IList<Position> RandomRockPositions(QuadrantId quadrantId, IMapGeneratorResourceParameter parameter,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            var result = new List<Position>();
            return Retry(nameof(RandomRockPositions), () =>
            {
                result.Clear();
                var positions = MapShape.GetQuadrant(quadrantId).Positions
                    .Where(IsFree)
                    .Where(p => parameter.HasCorrectDistanceFromCenter(MapShape.GetQuadrant(quadrantId).Center, p))
                    .ToHashSet();

                var position = positions.TakeRandomOne();
                if (position == null)
                {
                    FailureReason = "Could not find initial Rock position";
                    return null;
                }

                foreach (var p in AdjacentRockPositions(position, positions.Contains))
                {
                    result.Add(p);
                    if (result.Count == parameter.ClusterSize)
                    {
                        break;
                    }
                }

                if (result.Count < parameter.ClusterSize)
                {
                    return null;
                }

                if (!CanBePlacedAt(MapShape.GetQuadrant(quadrantId), result, conditions))
                {
                    return null;
                }

                return result;
            });
        }

        /// <summary>
        /// The steps are the seed, then any candidate neighbour (any of the six directions, not
        /// only left or right), then a tile touching both, then a tile that extends the shape along
        /// one direction, then the free neighbour touching the most tiles. Each position is yielded
        /// as it is added, and the sequence stops at the first step without a candidate.
        /// </summary>
        private IEnumerable<Position> AdjacentRockPositions(Position position, System.Func<Position, bool> predicate)
        {
            var result = new HashSet<Position> {position};
            yield return position;

            var leftOrRightPosition =
                result.SelectMany(p => p.NeighbouringPositions).Where(predicate).TakeRandomOne();
            if (leftOrRightPosition == null)
            {
                yield break;
            }

            result.Add(leftOrRightPosition);
            yield return leftOrRightPosition;

            var neighbourPosition = result.SelectMany(p => p.NeighbouringPositions)
                .Where(predicate)
                .Where(p => !result.Contains(p))
                .Where(p => result.All(r => p.DistanceTo(r) == 1))
                .TakeRandomOne();
            if (neighbourPosition == null)
            {
                yield break;
            }

            result.Add(neighbourPosition);
            yield return neighbourPosition;

            var rockPosition = result.SelectMany(p => p.NeighbouringPositions)
                .Where(predicate)
                .Where(p => !result.Contains(p))
                .Where(p => result.Contains(p.UpLeft) && result.Contains(p.Left) ||
                            result.Contains(p.Right) && result.Contains(p.DownRight))
                .TakeRandomOne();
            if (rockPosition == null)
            {
                yield break;
            }

            result.Add(rockPosition);
            yield return rockPosition;

            var neighboursPosition = result
                .SelectMany(p => p.NeighbouringPositions)
                .Where(IsFree)
                .Where(p => !result.Contains(p))
                .Where(predicate)
                .SelectMax(p => result.Count(r => p.DistanceTo(r) == 1))
                .TakeRandomOne();
            if (neighboursPosition == null)
            {
                yield break;
            }

            result.Add(neighboursPosition);
            yield return neighboursPosition;
        }

        /// <summary>
        /// A position is free only if it is on the map and untaken, all six neighbours are on the
        /// map and untaken, and it is at least PlainRadiusAroundCenter from the map center. Tiles
        /// on the map edge are therefore never free, and a resource can never border another tile.
        /// </summary>
        private bool IsFree(Position position)
        {
            if (!MapShape.Contains(position))
            {
                return false;
            }

            if (Types.ContainsKey(position))
            {
                return false;
            }

            if (!(IsOnMapAndNotTaken(position.Left) &&
                  IsOnMapAndNotTaken(position.UpLeft) &&
                  IsOnMapAndNotTaken(position.UpRight) &&
                  IsOnMapAndNotTaken(position.Right) &&
                  IsOnMapAndNotTaken(position.DownRight) &&
                  IsOnMapAndNotTaken(position.DownLeft)))
            {
                return false;
            }

            // Uses the map center, not the quadrant center. With PlainRadiusAroundCenter 3, a
            // position at distance 2 is rejected and one at distance 3 is allowed.
            if (position.DistanceTo(MapShape.Center) < Parameter.PlainRadiusAroundCenter)
            {
                return false;
            }

            return true;
        }

        private bool IsOnMapAndNotTaken(Position position)
        {
            return MapShape.Contains(position) && !Types.ContainsKey(position);
        }

        /// <summary>
        /// The caller's conditions are evaluated first, and the free check runs only if they pass.
        /// Then every position that WithinDistance(1) returns for the cluster must pass IsFree.
        /// </summary>
        protected bool CanBePlacedAt(IShape mapShape, IList<Position> result,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            return conditions(mapShape, result) && result.WithinDistance(1).All(IsFree);
        }

        protected bool CanBePlacedAt(IShape mapShape, Position position,
            System.Func<IShape, IList<Position>, bool> conditions)
        {
            return CanBePlacedAt(mapShape, new List<Position> {position}, conditions);
        }

        /// <summary>
        /// The PositionsPerType lists are emptied in place rather than replaced, so every TileType
        /// key stays present for PlaceTile and the count helpers.
        /// </summary>
        private void ClearResults()
        {
            FailureReason = string.Empty;
            Types.Clear();
            Styles.Clear();
            Resources.Clear();
            foreach (var list in PositionsPerType)
            {
                list.Value.Clear();
            }

            AntelopeHerds.Clear();
        }

        /// <summary>
        /// First resets every plain within twice the plain radius to Style1. This also clears any
        /// Style2 at the center, which would otherwise make ExpandStyle stop at once. Then a random
        /// flood fills the plain radius with Style2, starting from the center.
        /// </summary>
        private void AddPlainStyle2PatchAtCenter()
        {
            foreach (var p in MapShape.Center.WithinDistance(Parameter.PlainRadiusAroundCenter * 2))
            {
                if (Types[p] == TileType.Plain)
                {
                    Styles[p] = TileStyle.Style1;
                }
            }

            var area = MapShape.Center.WithinDistance(Parameter.PlainRadiusAroundCenter).ToHashSet();
            ExpandStyle(MapShape.Center, area,
                TileStyle.Style2, 1f, p => p * 0.6f);
        }

        /// <summary>
        /// Returning on positions that already have the target style stops the recursion from
        /// bouncing between neighbours forever.
        /// </summary>
        private void ExpandStyle(Position current, ICollection<Position> area, TileStyle style, float p,
            System.Func<float, float> nextP)
        {
            // Styles is indexed before the area check, so every neighbour of an area position
            // needs a Styles entry or this lookup throws.
            if (Styles[current] == style)
            {
                return;
            }

            if (!area.Contains(current))
            {
                return;
            }

            Styles[current] = style;

            foreach (var position in current.NeighbouringPositions)
            {
                if (RandomExtensions.Evaluate(p))
                {
                    ExpandStyle(position, area, style, nextP(p), nextP);
                }
            }
        }

        /// <summary>
        /// The center quadrant's resources and herds go into the center quadrant. Materials,
        /// medicine and herds for the other quadrants are spread over the outposts. Once a
        /// placement fails, later PlaceResources calls return at once through Retry.
        /// </summary>
        private void PlaceResources()
        {
            foreach (var parameter in Parameter.CenterQuadrantResources.All)
            {
                PlaceResources(QuadrantId.Center, parameter);
            }

            foreach (var parameter in Parameter.CenterQuadrantResources.AntelopeHerds)
            {
                PlaceAntelopeHerd(parameter, QuadrantId.Center);
            }

            PlaceResourceInOutposts(Parameter.OtherQuadrantsResources.Materials);
            PlaceResourceInOutposts(Parameter.OtherQuadrantsResources.Medicine);
            PlaceResourceInOutposts(Parameter.OtherQuadrantsResources.AntelopeHerds);
        }

        /// <summary>
        /// Hands out quadrants round-robin from a freshly shuffled list. For example, with outposts
        /// shuffled to [B, A, C] and five parameters, they go to B, A, C, B, A. A non-empty
        /// parameter list needs at least one outpost quadrant, or the modulo divides by zero.
        /// </summary>
        private void PlaceResourceInOutposts(IEnumerable<IMapGeneratorResourceParameter> resourceParameters)
        {
            var quadrants = GetOutpostQuadrantsShuffled();
            var index = 0;
            foreach (var parameter in resourceParameters)
            {
                var quadrantId = quadrants[index++ % quadrants.Count];
                PlaceResources(quadrantId, parameter);
            }
        }

        /// <summary>
        /// Same round-robin distribution as the resource overload, here for herds.
        /// </summary>
        private void PlaceResourceInOutposts(IEnumerable<IMapGeneratorHerdParameter> herdParameters)
        {
            var quadrants = GetOutpostQuadrantsShuffled();
            var index = 0;
            foreach (var parameter in herdParameters)
            {
                var quadrantId = quadrants[index++ % quadrants.Count];
                PlaceAntelopeHerd(parameter, quadrantId);
            }
        }

        /// <summary>
        /// Only outpost quadrants that the current shape actually has are included, in random
        /// order.
        /// </summary>
        private IList<QuadrantId> GetOutpostQuadrantsShuffled()
        {
            return Util.Enums.GetValues<QuadrantId>()
                .Where(quadrant => quadrant.IsOutpostQuadrant())
                .Where(_mapShapeService.Shape.HasQuadrant)
                .ToList()
                .Shuffle();
        }

        /// <summary>
        /// Herds are not tiles. Only the parameter's distance rule and the absence of another herd
        /// on that same position are checked, so a herd can sit on a taken tile. When no position
        /// fits, the herd is skipped with a warning and FailureReason is not set.
        /// </summary>
        private void PlaceAntelopeHerd(IMapGeneratorHerdParameter parameter, QuadrantId quadrantId)
        {
            var center = MapShape.GetQuadrant(quadrantId).Center;
            var position = MapShape.GetQuadrant(quadrantId).Positions
                .Where(p => parameter.HasCorrectDistanceFromCenter(center, p) && !AntelopeHerds.ContainsKey(p))
                .TakeRandomOne();
            if (position == null)
            {
                Logger.LogWarning($"No free position for an antelope herd in quadrant {quadrantId}");
                return;
            }

            var size = Random.Range(parameter.NumberOfAnimalsMin, parameter.NumberOfAnimalsMax + 1);
            AntelopeHerds.Add(position, new HerdSize(parameter.Capacity, size, parameter.Radius));
        }

        /// <summary>
        /// Any placed non-plain tile within the plain radius of the map center fails the run.
        /// Positions without a type yet are ignored. The loop does not stop at the first hit, but
        /// the message is the same each time.
        /// </summary>
        private void CheckConditions()
        {
            foreach (Position position in MapShape.Center.WithinDistance(Parameter.PlainRadiusAroundCenter))
            {
                if (Types.ContainsKey(position) && Types[position] != TileType.Plain)
                {
                    FailureReason = "No enough plains around center";
                }
            }
        }

        /// <summary>
        /// The deviation is relative: |1 − actual/expected| must not exceed the tolerance. With
        /// expected 200 trees and tolerance 0.1, 170 trees give 0.15 and fail, while 185 give 0.075
        /// and pass. Int divided by float is float division. With expected 0, an actual of 0 gives
        /// NaN, which passes, and any positive actual gives infinity, which fails.
        /// </summary>
        private void CheckTreesInCenterQuadrantCondition()
        {
            var numOfTrees = GetActualTreesInCenterQuadrant();
            var expectedTrees = GetExpectedTreesInCenterQuadrant();
            var tol = Parameter.TreesInCenterQuadrantTolerance;
            if (Mathf.Abs(1 - numOfTrees / expectedTrees) > tol)
            {
                FailureReason = $"Number of trees in center quadrant is off. " +
                                $"Expected {numOfTrees} to be within {expectedTrees} ±{tol:P}";
            }
        }

        /// <summary>
        /// Same relative tolerance rule, applied to forest tiles of one style in the center
        /// quadrant.
        /// </summary>
        private void CheckForestTilesInCenterQuadrantCondition(TileStyle style)
        {
            var numOfTrees = GetActualForestTilesInCenterQuadrant(style);
            var expectedTrees = GetExpectedForestTilesInCenterQuadrant(style);
            var tol = Parameter.ForestTilesInCenterQuadrantTolerance;
            if (Mathf.Abs(1 - numOfTrees / expectedTrees) > tol)
            {
                FailureReason = $"Number of forest tiles with style {style} in center quadrant is off. " +
                                $"Expected {numOfTrees} to be within {expectedTrees} ±{tol:P}";
            }
        }

        /// <summary>
        /// Same relative tolerance rule, applied to forest tiles of one style within
        /// ForestRadiusAroundCenter of the map center.
        /// </summary>
        private void CheckForestTilesAroundCenterCondition(TileStyle style)
        {
            var numOfTrees = GetActualForestTilesAroundCenter(style);
            var expectedTrees = GetExpectedForestTilesAroundCenter(style);
            var tol = Parameter.ForestRadiusAroundCenterForestTilesTolerance;
            if (Mathf.Abs(1 - numOfTrees / expectedTrees) > tol)
            {
                FailureReason =
                    $"Number of forest tiles with style {style} within radius {Parameter.ForestRadiusAroundCenter} is off. " +
                    $"Expected {numOfTrees} to be within {expectedTrees} ±{tol:P}";
            }
        }

        /// <summary>
        /// Same relative tolerance rule, applied to tree totals within ForestRadiusAroundCenter.
        /// </summary>
        private void CheckTreesAroundCenterCondition()
        {
            var numOfTrees = GetActualTreesAroundCenter();
            var expectedTrees = GetExpectedTreesAroundCenter();
            var tol = Parameter.ForestRadiusAroundCenterTreesTolerance;
            if (Mathf.Abs(1 - numOfTrees / expectedTrees) > tol)
            {
                FailureReason =
                    $"Number of trees within radius {Parameter.ForestRadiusAroundCenter} is off. " +
                    $"Expected {numOfTrees} to be within {expectedTrees} ±{tol:P}";
            }
        }

        /// <summary>
        /// Only a lower bound applies here; any number of trees at or above the minimum passes.
        /// </summary>
        private void CheckTreesAroundTheFireWithinOuterRadiusCondition()
        {
            var numOfTrees = GetActualTreesWithinTheFireOuterRadius();
            if (numOfTrees < Parameter.TreesWithinTheFireOuterRadiusMin)
            {
                FailureReason = $"Number of trees within The Fire outer radius {TheFireOuterRadius} is off. " +
                                $"Expected {numOfTrees} to be at least {Parameter.TreesWithinTheFireOuterRadiusMin}";
            }
        }

        /// <summary>
        /// Builds a debug report of actual versus expected values. Only Forest has an expected
        /// percentage, so only Forest is passed to those helpers.
        /// </summary>
        private void LogStats(long elapsedMilliseconds)
        {
            var stats = GetExtraStats();
            stats +=
                $"\n{TileType.Forest}: {GetActualPercentage(TileType.Forest):P} / {GetExpectedPercentage(TileType.Forest):P}";
            stats +=
                $"\n{TileType.Forest} with {TileStyle.Style1}: {GetActualForestPercentageWithStyle1():P} / {GetExpectedForestPercentageWithStyle1():P}";
            stats += $"\nTrees: {GetActualTrees()} / {GetExpectedTrees()}";
            stats +=
                $"\nTrees in {QuadrantId.Center} Quadrant: {GetActualTreesInCenterQuadrant()} / {GetExpectedTreesInCenterQuadrant()}";
            stats +=
                $"\n{TileType.Forest} with {TileStyle.Style1} in {QuadrantId.Center} Quadrant: {GetActualForestTilesInCenterQuadrant(TileStyle.Style1)} / {GetExpectedForestTilesInCenterQuadrant(TileStyle.Style1)}";
            stats +=
                $"\n{TileType.Forest} with {TileStyle.Style2} in {QuadrantId.Center} Quadrant: {GetActualForestTilesInCenterQuadrant(TileStyle.Style2)} / {GetExpectedForestTilesInCenterQuadrant(TileStyle.Style2)}";
            stats +=
                $"\n{TileType.Forest} with {TileStyle.Style1} within radius {Parameter.ForestRadiusAroundCenter} from center: {GetActualForestTilesAroundCenter(TileStyle.Style1)} / {GetExpectedForestTilesAroundCenter(TileStyle.Style1)}";
            stats +=
                $"\n{TileType.Forest} with {TileStyle.Style2} within radius {Parameter.ForestRadiusAroundCenter} from center: {GetActualForestTilesAroundCenter(TileStyle.Style2)} / {GetExpectedForestTilesAroundCenter(TileStyle.Style2)}";
            stats +=
                $"\nTrees within radius {Parameter.ForestRadiusAroundCenter} from center: {GetActualTreesAroundCenter()} / {GetExpectedTreesAroundCenter()}";
            stats += $"\n{TileType.Rock}: {GetActualCount(TileType.Rock)} / {GetExpectedCount(TileType.Rock)}";
            stats += $"\n{TileType.PoppyField}: {GetActualCount(TileType.PoppyField)} / {GetExpectedCount(TileType.PoppyField)}";
            stats += $"\n{TileType.MushroomSwamp}: {GetActualCount(TileType.MushroomSwamp)} / {GetExpectedCount(TileType.MushroomSwamp)}";
            stats += $"\n{TileType.ToadPond}: {GetActualCount(TileType.ToadPond)} / {GetExpectedCount(TileType.ToadPond)}";
            stats += $"\nAntelope Herds: {GetActualAntelopeHerdCount()} / {GetExpectedAntelopeHerdCount()}";
            Logger.LogDebug($"Map generation done in {elapsedMilliseconds}ms:\n{stats}");
        }

        /// <summary>
        /// Counts tiles, not clusters; GetExpectedCount sums cluster sizes, so the two compare like
        /// with like.
        /// </summary>
        private int GetActualCount(TileType type)
        {
            return PositionsPerType[type].Count;
        }

        /// <summary>
        /// Adds the ClusterSize of every resource parameter of the given type across the center and
        /// other-quadrant sets.
        /// </summary>
        private int GetExpectedCount(TileType type)
        {
            return new[] {Parameter.CenterQuadrantResources, Parameter.OtherQuadrantsResources}
                .SelectMany(r => r.All)
                .Where(p => p.Type == type)
                .Sum(p => p.ClusterSize);
        }

        private int GetActualAntelopeHerdCount()
        {
            return AntelopeHerds.Count;
        }

        /// <summary>
        /// Expects one herd per herd parameter. The actual count can be lower because
        /// PlaceAntelopeHerd skips a herd that has no fitting position.
        /// </summary>
        private int GetExpectedAntelopeHerdCount()
        {
            return new[] {Parameter.CenterQuadrantResources, Parameter.OtherQuadrantsResources}
                .SelectMany(r => r.AntelopeHerds)
                .Count();
        }

        /// <summary>
        /// Gives a fraction of all map positions, such as 0.4 for 40 forest tiles on 100 positions.
        /// </summary>
        private float GetActualPercentage(TileType type)
        {
            return PositionsPerType[type].Count / (float) MapShape.Count;
        }

        /// <summary>
        /// Only Forest is supported; any other type throws.
        /// </summary>
        private float GetExpectedPercentage(TileType type)
        {
            switch (type)
            {
                case TileType.Forest:
                    return Parameter.ForestPercentage;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(type), type, "is not supported");
            }
        }

        private float GetExpectedForestPercentageWithStyle1()
        {
            return Parameter.ForestWithStyle1Percentage;
        }

        /// <summary>
        /// With no forest tiles this is 0/0 and yields NaN.
        /// </summary>
        private float GetActualForestPercentageWithStyle1()
        {
            return PositionsPerType[TileType.Forest].Count(p => Styles[p] == TileStyle.Style1) /
                   (float) PositionsPerType[TileType.Forest].Count;
        }

        private int GetActualTrees()
        {
            return GetActualTrees(MapShape.Positions);
        }

        private float GetExpectedTrees()
        {
            return GetExpectedTrees(MapShape.Count);
        }

        private int GetActualTreesInCenterQuadrant()
        {
            return GetActualTrees(MapShape.GetQuadrant(QuadrantId.Center).Positions);
        }

        private int GetActualTreesAroundCenter()
        {
            return GetActualTrees(MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter));
        }

        private int GetActualTreesWithinTheFireOuterRadius()
        {
            return GetActualTrees(MapShape.Center.WithinDistance(TheFireOuterRadius));
        }

        /// <summary>
        /// One less than the building's base outer radius; a base of 6 gives 5.
        /// </summary>
        private int TheFireOuterRadius => _balancing.Buildings.TheFire.LightEmitting.OuterRadiusBase - 1;

        /// <summary>
        /// Counts trees as the sum of Resources over forest tiles only.
        /// </summary>
        private int GetActualTrees(IEnumerable<Position> positions)
        {
            return positions
                .Where(p => Types.ContainsKey(p) && Types[p] == TileType.Forest)
                .Sum(p => Resources[p]);
        }

        private float GetExpectedTreesInCenterQuadrant()
        {
            return GetExpectedTrees(MapShape.GetQuadrant(QuadrantId.Center).Positions.Count);
        }

        private float GetExpectedTreesAroundCenter()
        {
            return GetExpectedTrees(MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter).Count());
        }

        /// <summary>
        /// Expected trees are forest tiles times the style share times the midpoint of that style's
        /// tree range. For example, with 100 positions and ForestPercentage 0.4 there are 40 forest
        /// tiles. A Style1 share of 0.25 with a range of 2 to 4 gives 40 × 0.25 × 3 = 30, and
        /// Style2 with a range of 1 to 3 gives 40 × 0.75 × 2 = 60, for 90 in total.
        /// </summary>
        private float GetExpectedTrees(int positionsCount)
        {
            var numOfForestTiles = positionsCount * Parameter.ForestPercentage;
            var numOfTreesStyle1 = numOfForestTiles * Parameter.ForestWithStyle1Percentage *
                             (Parameter.ForestStyle1NumberOfTreesMin / 2f + Parameter.ForestStyle1NumberOfTreesMax / 2f);
            var numOfTreesStyle2 = numOfForestTiles * (1 - Parameter.ForestWithStyle1Percentage) *
                             (Parameter.ForestStyle2NumberOfTreesMin / 2f + Parameter.ForestStyle2NumberOfTreesMax / 2f);
            return numOfTreesStyle1 + numOfTreesStyle2;
        }

        private int GetActualForestTilesInCenterQuadrant(TileStyle style)
        {
            return GetActualForestTiles(MapShape.GetQuadrant(QuadrantId.Center).Positions, style);
        }

        private int GetActualForestTilesAroundCenter(TileStyle style)
        {
            return GetActualForestTiles(MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter), style);
        }

        /// <summary>
        /// A position counts only if it has a type, that type is Forest, and its style matches.
        /// </summary>
        private int GetActualForestTiles(IEnumerable<Position> positions, TileStyle style)
        {
            return positions
                .Count(p => Types.ContainsKey(p) && Types[p] == TileType.Forest && Styles[p] == style);
        }

        private float GetExpectedForestTilesInCenterQuadrant(TileStyle style)
        {
            return GetExpectedForestTiles(MapShape.GetQuadrant(QuadrantId.Center).Count, style);
        }

        private float GetExpectedForestTilesAroundCenter(TileStyle style)
        {
            return GetExpectedForestTiles(MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter).Count(),
                style);
        }

        /// <summary>
        /// Expected forest tiles times the style share. With 100 positions, 0.4 forest and a 0.25
        /// Style1 share, Style1 expects 10 tiles and Style2 expects 30. Any other style throws.
        /// </summary>
        private float GetExpectedForestTiles(int positionsCount, TileStyle style)
        {
            var numOfForestTiles = positionsCount * Parameter.ForestPercentage;
            float factor;
            switch (style)
            {
                case TileStyle.Style1:
                    factor = Parameter.ForestWithStyle1Percentage;
                    break;
                case TileStyle.Style2:
                    factor = 1 - Parameter.ForestWithStyle1Percentage;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(style), style, null);
            }

            return numOfForestTiles * factor;
        }
    }
}
