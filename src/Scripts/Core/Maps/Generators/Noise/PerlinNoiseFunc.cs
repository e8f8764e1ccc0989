using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Noise
{
    // Unity's Perlin noise in [0, 1] at (offset + position * resolution)
    public class PerlinNoiseFunc : INoiseFunc
    {
        public float Calculate(float x, float y, float offsetX, float offsetY, float resolution)
        {
            return Mathf.PerlinNoise(offsetX + x * resolution, offsetY + y * resolution);
        }
    }
}
