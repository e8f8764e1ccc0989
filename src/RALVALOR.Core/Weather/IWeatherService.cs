/*
 * Weather control. Start takes a type, an in-progress flag and an intensity that defaults to 1.
 * Stop has an optional transition flag. Events report weather changes and intensity changes.
 */
using System;

namespace RALVALOR.Core.Models.Weather
{
    /// <summary>
    /// Packs two WeatherType values, a WeatherStatus and a bool into one Tuple.
    /// </summary>
    public delegate void WeatherChangedHandler(Tuple<WeatherType, WeatherType, WeatherStatus, bool> change);
    public delegate void WeatherIntensityChangedHandler(float intensity);
    
    public enum WeatherStatus
    {
        Start,
        Continue,
        Stop
    }

    /// <summary>
    /// None is 0 and the default; the other members use explicit values that are not consecutive.
    /// </summary>
    public enum WeatherType
    {
        None = 0,
        LightRain = 10,
        HeavyRain = 11,
        Locust = 20
    }
    
    public interface IWeatherService
    {
        event WeatherChangedHandler OnWeatherChanged;
        event WeatherIntensityChangedHandler OnWeatherIntensityChanged;

        WeatherType Current { get; }
        void Start(WeatherType weatherType, bool inProgress = false, float intensity = 1);
        void Stop(bool transitions = false);
        float Intensity { get; set; }
    }
}
