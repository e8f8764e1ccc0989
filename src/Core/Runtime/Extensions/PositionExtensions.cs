/*
 * Converts hex Position values to world points, tilemap cells and corner outlines, and back from
 * world points to positions. It also reshapes groups of positions. The forward formulas scale
 * axial R and Q by 0.54, and ToPosition divides that scale out before cube rounding. ToCorners
 * keeps a static per-position cache for the program's lifetime. Expand, Shrink and ExpandExclusive
 * all work from the ring that FindEdgePositions returns. CreateOutline produces a convex border
 * that FindFilledAreaFromOutline can fill row by row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class PositionExtensions
    {
        private static readonly float SqrtThree = Mathf.Sqrt(3);
        public const float StandardInnerBorder = 0.96f;
        public const float StandardOuterBorder = 1f;
        /// <summary>
        /// Entries are added on first request and never removed. Later calls return the same array
        /// instance, so writing into a returned array changes what every later caller sees.
        /// </summary>
        private static readonly IDictionary<Position, Vector3[]> CornersCache = new Dictionary<Position, Vector3[]>();

        public static Vector3 ToVector3(this Position position)
        {
            var x = position.CalculateX();
            var z = position.CalculateZ();
            return new Vector3(x, 0f, z);
        }

        public static Vector2 ToVector2(this Position position)
        {
            var x = position.CalculateX();
            var y = position.CalculateY();
            return new Vector2(x, y);
        }

        /// <summary>
        /// Odd rows are shifted by half a step. For example, Q=2, R=3 gives x = 2 + (3-1)/2 = 3, y
        /// = 3. For a negative odd row, r % 2 is -1 and not 0, so 1 is still subtracted: R=-1, Q=0
        /// gives x = (-1-1)/2 = -1.
        /// </summary>
        public static Vector3Int ToTilemapPointyTop(this Position position)
        {
            var q = position.Q;
            var r = position.R;
            // X = Q + (R - (R & 1)) / 2
            var x = q + (r - (r % 2 == 0 ? 0 : 1)) / 2;
            // Y = R
            var y = r;
            return new Vector3Int(x, y);
        }

        private static float CalculateX(this Position position)
        {
            return CalculateX(position.R, position.Q);
        }

        public static float CalculateX(float r, float q)
        {
            // Computes sqrt(3)·(q + r/2), then scales it by 0.54. For example, q=1, r=0 gives
            // about 1.732 × 0.54 ≈ 0.935.
            return (SqrtThree * q + r * SqrtThree / 2) * 0.54f;
        }

        private static float CalculateY(this Position position)
        {
            // Uses the same formula as CalculateZ, so ToVector2's y equals ToVector3's z for the
            // same position. For example, R=2 gives 2 × 1.5 × 0.54 = 1.62.
            return position.R * 1.5f * 0.54f;
        }

        private static float CalculateZ(this Position position)
        {
            return CalculateZ(position.R);
        }

        public static float CalculateZ(float r)
        {
            return r * 1.5f * 0.54f;
        }

        public static Position ToPosition(this Vector3 vector3)
        {
            // Removes the 0.54 scale so the unscaled inverse formulas below apply.
            var x = vector3.x / 0.54f;
            var z = vector3.z / 0.54f;

            // Inverts CalculateX and CalculateZ. rf recovers the Q component and qf the R
            // component, and sf completes the cube triple so that rf + qf + sf = 0.
            float rf = SqrtThree / 3 * x - 1f / 3 * z;
            float qf = 2f / 3 * z;
            float sf = -rf - qf;

            var xo = Mathf.RoundToInt(rf);
            var yo = Mathf.RoundToInt(sf);
            var zo = Mathf.RoundToInt(qf);

            float xDiff = Mathf.Abs(xo - rf);
            float yDiff = Mathf.Abs(yo - sf);
            float zDiff = Mathf.Abs(zo - qf);

            // Recomputes the component with the largest rounding error from the other two, so the
            // rounded triple still sums to zero. For example, rf=0.4, qf=0.45, sf=-0.85 round to
            // 0, 0, -1. qf has the largest error, so zo = -0 - (-1) = 1.
            if (xDiff > yDiff && xDiff > zDiff)
            {
                xo = -yo - zo;
            }
            else if (yDiff > zDiff)
            {
                yo = -xo - zo;
            }
            else
            {
                zo = -xo - yo;
            }

            // Passes arguments in (R, Q) order, the same order FindFilledAreaFromOutline uses with
            // Position.Of.
            return Position.Of(zo, xo);
        }

        public static Vector3[] ToCorners(this Position position)
        {
            if (CornersCache.TryGetValue(position, out var corners))
            {
                return corners;
            }

            // Offsets each corner in PositionConstants.Corners.All by the position's world center.
            corners = PositionConstants.Corners.All.Select(c => position.ToVector3() + c).ToArray();
            CornersCache[position] = corners;
            return corners;
        }

        /// <summary>
        /// Lazily yields one quad for each side of a position whose neighbour is not in the group.
        /// Each side maps to a corner index: Left 4, UpLeft 5, UpRight 0, Right 1, DownRight 2,
        /// DownLeft 3. Every Contains check scans the whole list.
        /// </summary>
        private static IEnumerable<Vector3[]> ToVertices(this IEnumerable<Position> positions,
            float innerBorder, float outerBorder)
        {
            var positionList = positions.ToList();
            foreach (var position in positionList)
            {
                if (!positionList.Contains(position.Left))
                {
                    yield return CalculateBorderVertices2D(4, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }

                if (!positionList.Contains(position.UpLeft))
                {
                    yield return CalculateBorderVertices2D(5, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }

                if (!positionList.Contains(position.UpRight))
                {
                    yield return CalculateBorderVertices2D(0, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }

                if (!positionList.Contains(position.Right))
                {
                    yield return CalculateBorderVertices2D(1, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }

                if (!positionList.Contains(position.DownRight))
                {
                    yield return CalculateBorderVertices2D(2, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }

                if (!positionList.Contains(position.DownLeft))
                {
                    yield return CalculateBorderVertices2D(3, innerBorder, outerBorder)
                        .Select(p => p + position.ToVector3()).ToArray();
                }
            }
        }

        private static Vector3 RandomWithin(this Position position)
        {
            return position.RandomWithin(0f);
        }

        /// <summary>
        /// Builds a quad from corners index and index+1 scaled by innerBorder, then the same two
        /// corners in reverse order scaled by outerBorder. The modulo pairs the last corner with
        /// corner 0. With the defaults 0.96 and 1, the result is a thin band along the hexagon's
        /// edge.
        /// </summary>
        public static Vector3[] CalculateBorderVertices2D(int index, float innerBorder = StandardInnerBorder,
            float outerBorder = StandardOuterBorder)
        {
            return new[]
            {
                PositionConstants.Corners.All[index % PositionConstants.Corners.All.Length] * innerBorder,
                PositionConstants.Corners.All[(index + 1) % PositionConstants.Corners.All.Length] * innerBorder,
                PositionConstants.Corners.All[(index + 1) % PositionConstants.Corners.All.Length] * outerBorder,
                PositionConstants.Corners.All[index % PositionConstants.Corners.All.Length] * outerBorder
            };
        }

        /// <summary>
        /// Uses rejection sampling. Corners are pushed outward by the fraction overflow (0 gives
        /// the exact hexagon, 0.1 gives corners 10% further out). Points are drawn inside their
        /// bounding box until one lands inside the polygon. The loop has no attempt limit.
        /// </summary>
        public static Vector3 RandomWithin(this Position position, float overflow)
        {
            var center = position.ToVector3();
            var corners = PositionConstants.Corners.All
                .Select(p => center + p + p * overflow)
                .ToList();
            var minX = corners.Min(p => p.x);
            var maxX = corners.Max(p => p.x);
            var minZ = corners.Min(p => p.z);
            var maxZ = corners.Max(p => p.z);

            float x, z;
            Vector3 rnd;
            do
            {
                x = Randomness.Random.NonDeterministicRange(minX, maxX);
                z = Randomness.Random.NonDeterministicRange(minZ, maxZ);
                rnd = new Vector3(x, 0f, z);
            } while (!IsWithinBoundaries(corners, rnd));

            return rnd;
        }

        private static bool IsWithinBoundaries(IList<Vector3> corners, Vector3 positionInQuestion)
        {
            var cornerCount = corners.Count;
            // Tests each edge with a 2D cross product. A positive value rejects the point, and a
            // point on an edge counts as inside. The modulo wraps to include the closing edge from
            // the last corner to the first. The loop runs cornerCount + 2 times, so the first
            // edges are tested again.
            for (int current = 0; current <= cornerCount + 1; current++)
            {
                var start = corners[current % cornerCount];
                var end = corners[(current + 1) % cornerCount];

                if ((end.x - start.x) * (positionInQuestion.z - start.z) - (positionInQuestion.x - start.x) *
                    (end.z - start.z) > 0)
                {
                    return false;
                }
            }

            return true;
        }

        public static Position GetClosestPositionTo(this IEnumerable<Position> positions, Position position)
        {
            // Sorts the whole sequence. Because OrderBy is stable, the earliest of equally distant
            // positions wins. First throws on an empty sequence.
            return positions.OrderBy(p => p.DistanceTo(position)).First();
        }

        public static IEnumerable<Position> FindEdgePositions(this IEnumerable<Position> positions)
        {
            // Duplicates collapse in the set. A position is an edge as soon as one neighbour is
            // missing, and the break skips checking its remaining neighbours.
            var positionSet = positions.ToHashSet();
            var edgePositions = new HashSet<Position>();
            foreach (var position in positionSet)
            {
                foreach (var neighbourPosition in position.NeighbouringPositions)
                {
                    if (!positionSet.Contains(neighbourPosition))
                    {
                        edgePositions.Add(position);
                        break;
                    }
                }
            }

            return edgePositions;
        }

        public static IEnumerable<Position> Expand(this IEnumerable<Position> positions, int timesToExpand)
        {
            // Only edge positions can have neighbours outside the set, so adding their neighbours
            // grows the group by one ring per round. A count of zero or less returns the input as
            // a set.
            var newSet = positions.ToHashSet();
            for (var i = 0; i < timesToExpand; i++)
            {
                var edgePositions = newSet.FindEdgePositions();
                newSet.UnionWith(edgePositions.SelectMany(p => p.NeighbouringPositions));
            }

            return newSet;
        }

        public static IEnumerable<Position> Shrink(this IEnumerable<Position> positions, int timesToShrink)
        {
            // Each round peels off the current outer ring. A single position, or any group without
            // interior positions, is empty after one round.
            var newSet = positions.ToHashSet();
            for (var i = 0; i < timesToShrink; i++)
            {
                var edgePositions = newSet.FindEdgePositions();
                newSet.ExceptWith(edgePositions);
            }

            return newSet;
        }

        public static IEnumerable<Position> ExpandExclusive(this IEnumerable<Position> positions, int timesToExpand)
        {
            // Returns only the rings added by Expand, evaluated lazily against the original set.
            var oldSet = positions.ToHashSet();
            var newSet = oldSet.Expand(timesToExpand);
            return newSet.Except(oldSet);
        }

        public static IEnumerable<Position> CreateOutline(this IEnumerable<Position> positions)
        {
            // Joins consecutive hull corners with line positions, wrapping from the last corner
            // back to the first. The set drops endpoints that neighbouring segments share. A
            // concave group is outlined as its convex hull.
            var cornerPositions = JarvisMarchAlgorithm.GetConvexHull(positions.ToList());
            var outline = new HashSet<Position>();

            for (var i = 0; i < cornerPositions.Count; i++)
            {
                var position = cornerPositions[i];
                var nextPosition = cornerPositions[(i + 1) % cornerPositions.Count];
                foreach (var borderPosition in Position.GetLinePositions(position, nextPosition))
                {
                    outline.Add(borderPosition);
                }
            }

            return outline;
        }

        public static IEnumerable<Position> FindFilledAreaFromOutline(this IEnumerable<Position> outline,
            bool includeOutline)
        {
            // For each R from the smallest to the largest in the outline, every Q between that
            // row's smallest and largest outline Q is added. For example, outline Q values 1 and 4
            // in a row fill Q 1 through 4. An empty outline, or a row between minR and maxR with
            // no outline position, makes Min or First throw.
            var outlineSet = outline.ToHashSet();
            var allPositionsWithinOutline = new HashSet<Position>();
            var minR = outlineSet.Min(pos => pos.R);
            var maxR = outlineSet.Max(pos => pos.R);
            for (var r = minR; r <= maxR; r++)
            {
                var minQ = outlineSet.Where(pos => pos.R == r).OrderBy(pos => pos.Q).First().Q;
                var maxQ = outlineSet.Where(pos => pos.R == r).OrderByDescending(pos => pos.Q).First().Q;
                var rowDistance = maxQ - minQ;
                for (var q = minQ; q <= minQ + rowDistance; q++)
                {
                    var position = Position.Of(r, q);
                    allPositionsWithinOutline.Add(position);
                }
            }

            // With includeOutline false, the outline positions are removed lazily through Except.
            return includeOutline ? allPositionsWithinOutline : allPositionsWithinOutline.Except(outlineSet);
        }
    }
}
