/*
 * Splits water tile clusters where water-blocking elements stand, returning the set of blocked
 * positions and the new list of water clusters. Calculate first groups the elements into connected
 * blocking clusters and collects their positions. It then floods again only the water clusters
 * that touch those positions, starting from tiles where water has spawned. Tiles the flood cannot
 * reach are added to the blocked set, and the reached unblocked tiles are regrouped into connected
 * clusters. Results accumulate in instance fields that are never cleared, so each instance carries
 * everything its Calculate calls have added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public class WaterBlockingCalculator
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(WaterBlockingCalculator));

        private readonly IList<TileCluster> _waterClusters;
        private readonly IList<IWaterBlockingElement> _waterBlockingElements;

        private readonly ISet<Position> _waterBlockingPositions = new HashSet<Position>();
        private IDictionary<Position, IWaterBlockingElement> _waterBlockingElementsByPosition;
        private readonly List<TileCluster> _newWaterClusters = new List<TileCluster>();

        public WaterBlockingCalculator(IList<TileCluster> waterClusters, IList<IWaterBlockingElement> waterBlockingElements)
        {
            _waterClusters = waterClusters;
            _waterBlockingElements = waterBlockingElements;
        }

        public Tuple<ISet<Position>, IList<TileCluster>> Calculate()
        {
            if (_waterBlockingElements.Count == 0)
            {
                // With no elements, the input clusters are returned unchanged alongside a fresh
                // empty set.
                return Tuple.Create<ISet<Position>, IList<TileCluster>>(new HashSet<Position>(), _waterClusters);
            }

            var sw = Stopwatch.StartNew();

            var blockingClusters = CreateWaterBlockingClusters(_waterBlockingElements);
            foreach (var blockingCluster in blockingClusters)
            {
                foreach (var position in blockingCluster.Positions)
                {
                    _waterBlockingPositions.Add(position);
                }
            }

            // ToDictionary throws if two elements share a position; the map gives
            // CreateWaterClusters each element's creation tick.
            _waterBlockingElementsByPosition = _waterBlockingElements.ToDictionary(element => element.Position, element => element);

            foreach (var waterCluster in _waterClusters)
            {
                // Only clusters for which SmartOverlaps reports contact with blocked positions are
                // flooded again; the rest are kept as they are.
                if (waterCluster.Positions.SmartOverlaps(_waterBlockingPositions))
                {
                    _newWaterClusters.AddRange(CreateWaterClusters(waterCluster.Tiles));
                }
                else
                {
                    _newWaterClusters.Add(waterCluster);
                }
            }

            sw.Stop();
            Logger.LogDebug($"Calculating water blocking tiles took {sw.ElapsedMilliseconds}ms");
            return Tuple.Create(_waterBlockingPositions, (IList<TileCluster>)_newWaterClusters);
        }

        /// <summary>
        /// Groups elements into sets of mutually neighbouring positions with a stack-based flood
        /// fill; an element already reached from an earlier one is skipped, so each position lands
        /// in exactly one blocking cluster.
        /// </summary>
        private static IEnumerable<WaterBlockingCluster> CreateWaterBlockingClusters(IList<IWaterBlockingElement> elements)
        {
            var waterBlockingClusters = new List<WaterBlockingCluster>();

            var visitedPositions = new HashSet<Position>();
            var elementPositions = elements.ToDictionary(element => element.Position, element => element);
            foreach (var element in elements)
            {
                if (visitedPositions.Contains(element.Position)) continue;

                var clusterPositions = new HashSet<Position>();
                var queue = new Stack<Position>();
                queue.Push(element.Position);
                while (queue.Count > 0)
                {
                    var position = queue.Pop();
                    clusterPositions.Add(position);
                    visitedPositions.Add(position);
                    foreach (var neighbour in position.NeighbouringPositions)
                    {
                        if (elementPositions.ContainsKey(neighbour) && !visitedPositions.Contains(neighbour))
                        {
                            queue.Push(neighbour);
                        }
                    }
                }
                waterBlockingClusters.Add(new WaterBlockingCluster(clusterPositions));
            }

            return waterBlockingClusters;
        }

        private IEnumerable<TileCluster> CreateWaterClusters(ICollection<ITile> tiles)
        {
            var waterClusters = new List<TileCluster>();
            var queue = new Stack<ITile>();
            var visitedTiles = new HashSet<ITile>();
            var tilesWithPossibleWaterBlocking = tiles.ToHashSet();

            // Seeds the flood with every tile whose water has spawned; tiles without spawned water
            // only join when they are reached from a seed.
            tilesWithPossibleWaterBlocking.Where(tile => tile.TileWater.WaterHasSpawned).ForEach(queue.Push);

            // iterate the floodfill for tiles that was not considered as possible water blocking
            var potentialWaterClusterTiles = new HashSet<ITile>();
            while (queue.Count > 0)
            {
                var tile = queue.Pop();
                if (visitedTiles.Contains(tile)) continue;

                visitedTiles.Add(tile);
                if (_waterBlockingPositions.Contains(tile.Position))
                {
                    // An element older than the tile's water stops the flood here: an element from
                    // tick 100 with water from tick 120 blocks, while an element from tick 130, or
                    // from an equal tick, lets the flood pass on.
                    if(_waterBlockingElementsByPosition.TryGetValue(tile.Position, out var element) 
                       && element.CreatedAtTick < tile.TileWater.WaterCreatedAtTick)
                    {
                        continue;
                    }
                }
                else
                {
                    // Only reached tiles outside blocked positions become cluster candidates; a
                    // blocked tile the flood passes through stays in the possible-blocking set and
                    // is never a candidate.
                    tilesWithPossibleWaterBlocking.Remove(tile);
                    potentialWaterClusterTiles.Add(tile);
                }

                for (var i = 0; i < tile.NeighbouringTilesExclusive.Count; i++)
                {
                    var neighbourTile = tile.NeighbouringTilesExclusive[i];
                    
                    // Keeps the flood inside the cluster being split.
                    if(!tiles.Contains(neighbourTile))
                        continue;
                    
                    if(visitedTiles.Contains(neighbourTile))
                        continue;
                    
                    queue.Push(neighbourTile);
                }
            }
            
            // now add tiles that where considered as possible water blocking, but did not get enclosed by water tiles, as blocking water
            tilesWithPossibleWaterBlocking.ForEach(tile => _waterBlockingPositions.Add(tile.Position));

            // Regroups candidates by adjacency among candidates only, so two sides joined only
            // through a passed-through blocked tile end up as separate clusters.
            while (potentialWaterClusterTiles.Count > 0)
            {
                queue.Push(potentialWaterClusterTiles.First());
                var newClusterTiles = new List<ITile>();
                while (queue.Count > 0)
                {
                    var item = queue.Pop();
                    newClusterTiles.Add(item);
                    // Removing each popped tile from the candidate set ends the outer loop once
                    // every candidate belongs to a cluster.
                    potentialWaterClusterTiles.Remove(item);
                    for (var i = 0; i < item.NeighbouringTilesExclusive.Count; i++)
                    {
                        var neighbouringTile = item.NeighbouringTilesExclusive[i];
                        if (potentialWaterClusterTiles.Contains(neighbouringTile))
                        {
                            queue.Push(neighbouringTile);
                        }
                    }
                }
                waterClusters.Add(new TileCluster(newClusterTiles));
            }
            return waterClusters;
        }
    }
}
