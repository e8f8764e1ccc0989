/*
 * Handler signature carrying the new sunlight intensity as an int.
 */
namespace RALVALOR.Core.Models.Light
{
    public delegate void SunLightIntensityChangedHandler(int intensity);
}
