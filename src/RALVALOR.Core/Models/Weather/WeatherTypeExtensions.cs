/*
 * Maps weather types to audio global switch names and switch values. Light and heavy rain share
 * the rain switch and differ only by value, while locust picks its value from intensity.
 */
using System;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Weather
{
    public static class WeatherTypeExtensions
    {
        public static FabricGlobalSwitchName? ToFabricGlobalSwitchName(this WeatherType type)
        {
            switch (type)
            {
                case WeatherType.LightRain:
                    return FabricGlobalSwitchName.Weather_Rain;
                case WeatherType.HeavyRain:
                    return FabricGlobalSwitchName.Weather_Rain;
                case WeatherType.Locust:
                    return FabricGlobalSwitchName.Weather_Locust;
                // The types that return null here are exactly those for which
                // ToFabricGlobalSwitchValue throws.
                default:
                    return null;
            }
        }

        public static string ToFabricGlobalSwitchValue(this WeatherType type, float intensity)
        {
            switch (type)
            {
                case WeatherType.LightRain:
                    return "1";
                case WeatherType.HeavyRain:
                    return "2";
                case WeatherType.Locust:
                    // For example, intensity 1.0 gives "1" and 1.5 gives "2".
                    return intensity <= 1 ? "1" : "2";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
