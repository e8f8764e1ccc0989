/*
 * Serializable snapshot of the weather, holding its type and intensity.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Weather
{
    [Serializable]
    public class WeatherDto : IDto
    {
        /// <summary>
        /// Private SerializeField fields let Unity's serializer store these values, while the
        /// read-only properties keep the snapshot unchangeable to callers.
        /// </summary>
        [SerializeField] private WeatherType weatherType;
        [SerializeField] private float intensity;

        public WeatherType WeatherType => weatherType;
        public float Intensity => intensity;

        public WeatherDto(WeatherType weatherType, float intensity)
        {
            this.weatherType = weatherType;
            this.intensity = intensity;
        }

        /// <summary>
        /// Leaves both fields at their default values.
        /// </summary>
        public WeatherDto()
        {
        }
    }
}
