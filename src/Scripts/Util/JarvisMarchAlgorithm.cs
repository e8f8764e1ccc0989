/*
 * Computes the convex hull of hex Positions by gift wrapping, treating Q and R as plane
 * coordinates. From the point with the smallest Q (smallest R on near-ties), it scans every point
 * to find each next hull vertex until it returns to that start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class JarvisMarchAlgorithm
    {
        public static IList<Position> GetConvexHull(List<Position> hexPoints)
        {
            // With fewer than three points, the input list itself is returned, not a copy.
            if (hexPoints.Count < 3) return hexPoints;
            
            List<Position> hull = new List<Position>();

            // 寻找最左下角的点
            Position pointOnHull = hexPoints[0];
            foreach (var point in hexPoints)
            {
                if ((point.Q < pointOnHull.Q) || (Mathf.Abs(point.Q - pointOnHull.Q) < 0.0001f && point.R < pointOnHull.R))
                {
                    pointOnHull = point;
                }
            }

            Position leftmostPoint = pointOnHull;
            do
            {
                // 将当前点加入凸包中
                hull.Add(pointOnHull);

                // 选择下一个点使它能包含所有点
                Position endPointOnHull = hexPoints[0];
                foreach (var point in hexPoints)
                {
                    if (!point.Equals(pointOnHull))
                    {
                        float angle = HexAngle(pointOnHull, endPointOnHull, point);
                        // A candidate replaces the current choice when that choice is still the
                        // current hull point itself (hexPoints[0] may be it), when it lies at a
                        // positive signed angle from the choice, or when it is collinear and
                        // farther away, so middle collinear points are skipped.
                        if (endPointOnHull.Equals(pointOnHull) || angle > 0 || (angle == 0 && HexDistance(pointOnHull, point) > HexDistance(pointOnHull, endPointOnHull)))
                        {
                            endPointOnHull = point;
                        }
                    }
                }

                pointOnHull = endPointOnHull;
            } while (!pointOnHull.Equals(leftmostPoint));

            return hull;
        }
        
        static float HexAngle(Position a, Position b, Position c) {
            // 计算向量 ab 和 ac
            Vector2 ab = new Vector2(b.Q - a.Q, b.R - a.R);
            Vector2 ac = new Vector2(c.Q - a.Q, c.R - a.R);
    
            // 计算角度差
            return Vector2.SignedAngle(ab, ac);
        }

        static float HexDistance(Position a, Position b) {
            return a.DistanceTo(b);
        }
    }
}
