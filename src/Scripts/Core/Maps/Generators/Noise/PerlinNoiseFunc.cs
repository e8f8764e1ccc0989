using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Noise
{
    // Gradient noise in [0, 1] at (offset + position * resolution), in the manner of Mathf.PerlinNoise
    public class PerlinNoiseFunc : INoiseFunc
    {
        public float Calculate(float x, float y, float offsetX, float offsetY, float resolution)
        {
            return Noise(offsetX + x * resolution, offsetY + y * resolution);
        }

        private static float Noise(float x, float y)
        {
            var cellX = Mathf.FloorToInt(x);
            var cellY = Mathf.FloorToInt(y);
            var dx = x - cellX;
            var dy = y - cellY;
            var u = Fade(dx);

            var bottom = Mathf.Lerp(Gradient(cellX, cellY, dx, dy), Gradient(cellX + 1, cellY, dx - 1f, dy), u);
            var top = Mathf.Lerp(Gradient(cellX, cellY + 1, dx, dy - 1f), Gradient(cellX + 1, cellY + 1, dx - 1f, dy - 1f), u);
            return Mathf.Clamp01((Mathf.Lerp(bottom, top, Fade(dy)) + 1f) * 0.5f);
        }

        private static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

        private static float Gradient(int cellX, int cellY, float dx, float dy)
        {
            var hash = unchecked((cellX * 73856093) ^ (cellY * 19349663));
            hash = unchecked((hash ^ (hash >> 13)) * 1274126177);
            switch ((hash >> 16) & 7)
            {
                case 0: return dx + dy;
                case 1: return -dx + dy;
                case 2: return dx - dy;
                case 3: return -dx - dy;
                case 4: return dx;
                case 5: return -dx;
                case 6: return dy;
                default: return -dy;
            }
        }
    }
}
