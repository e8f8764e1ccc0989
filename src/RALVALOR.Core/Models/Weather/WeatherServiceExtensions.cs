/*
 * Exposes weather change and intensity events as UniRx streams. Each weather change is a tuple of
 * previous type, new type, status and transitions flag.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Weather
{
    public static class WeatherServiceExtensions
    {
        public static IObservable<Tuple<WeatherType, WeatherType, WeatherStatus, bool>> OnWeatherChangedAsObservable(
            this IWeatherService weatherService)
        {
            return Observable.FromEvent<WeatherChangedHandler, Tuple<WeatherType, WeatherType, WeatherStatus, bool>>(
                h => w => { h(w); }, h => weatherService.OnWeatherChanged += h,
                h => weatherService.OnWeatherChanged -= h);
        }

        public static IObservable<float> OnWeatherIntensityChangedAsObservable(this IWeatherService weatherService)
        {
            // Only the intensity stream is prefixed, using the Intensity read when this method
            // runs, so its subscribers always start with a value. Weather changes have no prefix.
            return Observable.FromEvent<WeatherIntensityChangedHandler, float>(
                h => w => { h(w); }, h => weatherService.OnWeatherIntensityChanged += h,
                h => weatherService.OnWeatherIntensityChanged -= h).StartWith(weatherService.Intensity);
        }
    }
}
