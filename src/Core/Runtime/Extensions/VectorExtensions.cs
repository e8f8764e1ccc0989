/*
 * Value-style helpers for Unity vectors. Each returns a new vector with one component set, offset
 * or clamped, leaving the receiver unchanged. There is also a NaN test, two Vector4 operations
 * that carry w through untouched, and unit directions between points.
 */
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class VectorExtensions
    {
        public static Vector3 WithX(this Vector3 vector, float x)
        {
            return new Vector3(x, vector.y, vector.z);
        }

        public static Vector3 WithY(this Vector3 vector, float y)
        {
            return new Vector3(vector.x, y, vector.z);
        }

        public static Vector3 WithZ(this Vector3 vector, float z)
        {
            return new Vector3(vector.x, vector.y, z);
        }

        public static Vector3 AddX(this Vector3 vector, float x)
        {
            return new Vector3(vector.x + x, vector.y, vector.z);
        }

        public static Vector3 AddY(this Vector3 vector, float y)
        {
            return new Vector3(vector.x, vector.y + y, vector.z);
        }

        public static Vector3 AddZ(this Vector3 vector, float z)
        {
            return new Vector3(vector.x, vector.y, vector.z + z);
        }

        public static bool IsNan(this Vector3 vector)
        {
            // True when any component is NaN; infinities are not detected.
            return float.IsNaN(vector.x) || float.IsNaN(vector.y) || float.IsNaN(vector.z);
        }

        public static Vector3 ClampX(this Vector3 vector, float min, float max)
        {
            return new Vector3(Mathf.Clamp(vector.x, min, max), vector.y, vector.z);
        }

        public static Vector3 ClampY(this Vector3 vector, float min, float max)
        {
            return new Vector3(vector.x, Mathf.Clamp(vector.y, min, max), vector.z);
        }

        public static Vector3 ClampZ(this Vector3 vector, float min, float max)
        {
            return new Vector3(vector.x, vector.y, Mathf.Clamp(vector.z, min, max));
        }

        public static Vector4 NormalizeExcludingW(this Vector4 vector)
        {
            // Vector4.normalized divides by the length including w, so x, y and z are not unit
            // length when w is non-zero. For example, (3,0,0,4) normalizes to (0.6,0,0,0.8), and
            // the result is (0.6,0,0,4).
            var normalized = vector.normalized;
            return new Vector4(normalized.x, normalized.y, normalized.z, vector.w);
        }

        public static Vector4 MultiplyExcludingW(this Vector4 vector, float multiplier)
        {
            return new Vector4(vector.x * multiplier, vector.y * multiplier, vector.z * multiplier, vector.w);
        }

        public static Vector3 DirectionTo(this Vector3 from, Vector3 to)
        {
            // Unity's normalized returns the zero vector for a near-zero difference, so equal
            // points give (0,0,0) rather than NaN.
            return (to - from).normalized;
        }
        
        public static Vector2 DirectionTo(this Vector2 from, Vector2 to)
        {
            return (to - from).normalized;
        }
    }
}
