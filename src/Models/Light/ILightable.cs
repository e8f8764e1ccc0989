/*
 * Holds separately settable fire, torch, sun and tile light values, a read-only LightIntensity, a
 * Commit call and a change event.
 */
namespace RALVALOR.Core.Models.Light
{
    public interface ILightable
    {
        int LightIntensity { get; }
        int FireLightIntensity { get; set; }
        int TorchLightIntensity { get; set; }
        int SunLightIntensity { get; set; }
        int TileLight { get; set; }
        void Commit();
        event LightIntensityChangedHandler OnLightIntensityChanged;
    }
}
