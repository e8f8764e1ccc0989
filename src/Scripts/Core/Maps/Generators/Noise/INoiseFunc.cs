/*
 * Returns a float noise value for a point, given offsets and a resolution.
 */
namespace RALVALOR.Core.Maps.Generators.Noise
{
    public interface INoiseFunc
    {
        float Calculate(float x, float y, float offsetX, float offsetY, float resolution);
    }
}
