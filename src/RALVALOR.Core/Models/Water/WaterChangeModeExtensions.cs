/*
 * Maps a water change mode to an audio event name: Raise and Lower each get their own sound event,
 * and any other mode yields null.
 */
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Water
{
    public static class WaterChangeModeExtensions
    {
        public static FabricEventName? ToFabricEventName(this WaterChangeMode mode)
        {
            switch (mode)
            {
                case WaterChangeMode.Raise:
                    return FabricEventName.SFX_Water_Raise;
                case WaterChangeMode.Lower:
                    return FabricEventName.SFX_Water_Lower;
                default:
                    return null;
            }
        }
    }
}
