/*
 * Fixed camera and layout constants computed once at type initialization from a 45 degree camera
 * angle and a 0.54 scale. It also holds six corner offsets on the y = 0 plane, built from thirds
 * passed to PositionExtensions.
 */
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class PositionConstants
    {
        public const int CameraAngle = 45;
        public const float Scale = 0.54f;

        /// <summary>
        /// 0.54 divided by tan 30°, about 0.935.
        /// </summary>
        public static readonly float ScaleDeviation = Scale / Mathf.Tan(30f * Mathf.Deg2Rad);
        /// <summary>
        /// tan 45° is 1, so z and y change in equal measure.
        /// </summary>
        public static readonly float ZyRatio = Mathf.Tan(CameraAngle * Mathf.Deg2Rad);

        /// <summary>
        /// The y stretch is 1 / cos 45°, about 1.414.
        /// </summary>
        public static Vector3 PerspectiveEnlargement = new Vector3(1, 1 / Mathf.Cos(CameraAngle * Mathf.Deg2Rad), 1);
        
        /// <summary>
        /// The y stretch is 1 / sin 45°, which at 45° equals the value above (about 1.414).
        /// </summary>
        public static Vector3 PerspectiveEnlargementFlat = new Vector3(1, 1 / Mathf.Sin(CameraAngle * Mathf.Deg2Rad), 1);
        
        /// <summary>
        /// A 90° turn about the x axis.
        /// </summary>
        public static Quaternion FlatRotation = Quaternion.Euler(90f,0,0);
        
        public static Quaternion OrthogonalToCamera = Quaternion.Euler(CameraAngle,0,0);
        
        public static class Corners
        {
            /// <summary>
            /// For each corner, the first argument to CalculateX matches the argument to
            /// CalculateZ.
            /// </summary>
            public static readonly Vector3 Up = new(PositionExtensions.CalculateX(2f / 3f, -1f / 3f), 0,
                PositionExtensions.CalculateZ(2f / 3f));
            public static readonly Vector3 UpRight = new(PositionExtensions.CalculateX(1f / 3f, 1f / 3f), 0,
                PositionExtensions.CalculateZ(1f / 3f));
            public static readonly Vector3 DownRight = new(PositionExtensions.CalculateX(-1f / 3f, 2f / 3f), 0,
                PositionExtensions.CalculateZ(-1f / 3f));
            public static readonly Vector3 Down = new(PositionExtensions.CalculateX(-2f / 3f, 1f / 3f), 0,
                PositionExtensions.CalculateZ(-2f / 3f));
            public static readonly Vector3 DownLeft = new(PositionExtensions.CalculateX(-1f / 3f, -1f / 3f), 0,
                PositionExtensions.CalculateZ(-1f / 3f));
            public static readonly Vector3 UpLeft = new(PositionExtensions.CalculateX(1f / 3f, -2f / 3f), 0,
                PositionExtensions.CalculateZ(1f / 3f));

            /// <summary>
            /// Holds the six corners in the order Up, UpRight, DownRight, Down, DownLeft, UpLeft.
            /// </summary>
            public static readonly Vector3[] All =
            {
                Up, UpRight, DownRight, Down, DownLeft, UpLeft
            };
        }
    }
}
