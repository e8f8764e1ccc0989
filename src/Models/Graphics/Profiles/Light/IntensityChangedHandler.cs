/*
 * Callback that carries a new light intensity as a float.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    public delegate void IntensityChangedHandler(float intensity);
}
