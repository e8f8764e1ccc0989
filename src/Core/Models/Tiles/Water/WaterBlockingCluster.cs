/*
 * Works out the positions a water-blocking cluster covers: the given blocking positions plus open
 * regions they close in. From each free neighbour of a blocking position, a depth-first flood fill
 * spreads through non-blocking positions. A fill that never steps outside the bounding box of the
 * blocking positions marks its region as enclosed and adds it. Sets of five or fewer positions are
 * returned unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public class WaterBlockingCluster
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(WaterBlockingCluster));

        public WaterBlockingCluster(ISet<Position> positions)
        {
            // The cluster shape is computed once here and never recomputed.
            Positions = DetectEnclosedShape(positions);
        }

        public ISet<Position> Positions { get; }

        private ISet<Position> DetectEnclosedShape(ISet<Position> blockingPositions)
        {
            if (NotEnoughPositionsForEnclosedShape(blockingPositions))
            {
                return blockingPositions;
            }

            var sw = Stopwatch.StartNew();

            // Calculate the bounds of the blocking area
            var minQ = float.MaxValue;
            var maxQ = float.MinValue;
            var minR = float.MaxValue;
            var maxR = float.MinValue;
            foreach (var position in blockingPositions)
            {
                minQ = Mathf.Min(minQ, position.Q);
                maxQ = Mathf.Max(maxQ, position.Q);
                minR = Mathf.Min(minR, position.R);
                maxR = Mathf.Max(maxR, position.R);
            }

            // This set is shared by all fills, so an open position already explored is skipped
            // both as a start and as a neighbour.
            var overallVisitedPositions = new HashSet<Position>();
            var enclosedPositions = new List<Position>();

            var stepCounter = 0;
            var queue = new Stack<Position>();
            // Positions of the current region only; it is reset before each new fill.
            var currentVisitedPositions = new HashSet<Position>();
            foreach (var blockingPosition  in blockingPositions)
            {
                foreach (var neighbourPosition  in blockingPosition.NeighbouringPositions)
                {
                    if (blockingPositions.Contains(neighbourPosition) || overallVisitedPositions.Contains(neighbourPosition))
                        continue;

                    currentVisitedPositions.Clear();
                    var leavesBounds = false;
                    queue.Clear();
                    queue.Push(neighbourPosition);
                    while (queue.Count > 0)
                    {
                        stepCounter++;
                        var position = queue.Pop();
                        currentVisitedPositions.Add(position);
                        overallVisitedPositions.Add(position);

                        // A position outside the box marks the region as open and is not expanded,
                        // which keeps the fill from running across the map. The rest of the queue
                        // still drains.
                        if (position.Q > maxQ || position.Q < minQ || position.R > maxR || position.R < minR)
                        {
                            leavesBounds = true;
                            continue;
                        }

                        foreach (var pos in position.NeighbouringPositions)
                        {
                            if (blockingPositions.Contains(pos) || overallVisitedPositions.Contains(pos)) continue;

                            queue.Push(pos);
                        }
                    }

                    // Only regions whose fill stayed inside the box are added; a region that
                    // reached any position outside it is dropped.
                    if (!leavesBounds)
                    {
                        enclosedPositions.AddRange(currentVisitedPositions);
                    }
                }
            }
            sw.Stop();
            Logger.LogDebug($"Detecting {enclosedPositions.Count} enclosing positions for {blockingPositions.Count} blocking positions took {sw.ElapsedMilliseconds}ms in {stepCounter} steps.");

            // When nothing is enclosed, the input set itself is returned rather than a copy.
            if (enclosedPositions.Count == 0)
            {
                return blockingPositions;
            }

            return blockingPositions.Concat(enclosedPositions).ToHashSet();
        }

        private static bool NotEnoughPositionsForEnclosedShape(ICollection<Position> blockingPositions)
        {
            // Five or fewer blocking positions are treated as unable to enclose anything, which
            // skips the search.
            return blockingPositions.Count <= 5;
        }
    }
}
