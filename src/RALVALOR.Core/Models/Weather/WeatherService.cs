/*
 * Tracks the active weather type and intensity, announces changes through events, and saves or
 * restores them as a WeatherDto through the repository. Start ends any running weather before
 * starting the new one.
 */
using System;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Weather
{
    public class WeatherService : IWeatherService, IPersistenceService
    {
        private readonly IWeatherRepository _repository;
        private float _intensity;
        /// <summary>
        /// WeatherType.None marks the idle state; any other value counts as running.
        /// </summary>
        private bool IsStarted => Current != WeatherType.None;

        public event WeatherChangedHandler OnWeatherChanged;
        public event WeatherIntensityChangedHandler OnWeatherIntensityChanged;

        public WeatherType Current { get; private set; }

        [Inject]
        public WeatherService(IWeatherRepository repository)
        {
            _repository = repository;
        }

        public void Start(WeatherType weatherType, bool inProgress = false, float intensity = 1f)
        {
            // previous is taken before the implicit Stop. So from LightRain, Start(HeavyRain)
            // raises (LightRain, None, Stop, true), then an intensity change, then (LightRain,
            // HeavyRain, Start, false).
            var previous = Current;
            if (IsStarted)
                Stop(true);
            Intensity = intensity;
            Current = weatherType;
            // inProgress marks resumed weather, as Load passes it, so listeners get Continue
            // rather than Start.
            var weatherStatus = inProgress ? WeatherStatus.Continue : WeatherStatus.Start;
            OnWeatherChanged?.Invoke(Tuple.Create(previous, weatherType, weatherStatus, false));
        }

        public void Stop(bool transitions = false)
        {
            // Throws when idle, so Stop is valid only while a weather type other than None is
            // active.
            if (!IsStarted) throw new InvalidOperationException("Cannot stop weather service when it is not started");
            var previous = Current;
            Current = WeatherType.None;
            OnWeatherChanged?.Invoke(Tuple.Create(previous, Current, WeatherStatus.Stop, transitions));
        }

        public float Intensity
        {
            get => _intensity;
            set
            {
                // Raises OnWeatherIntensityChanged on every set, even when the value is unchanged.
                _intensity = value;
                OnWeatherIntensityChanged?.Invoke(value);
            }
        }


        public void Save()
        {
            _repository.Save(new WeatherDto(Current, _intensity));
        }

        public void Load()
        {
            _repository.FindOne()
                .IfPresent(dto =>
                {
                    // A saved None restores nothing, so the service stays idle and no events fire.
                    if (dto.WeatherType == WeatherType.None) return;
                    _intensity = dto.Intensity;
                    Start(dto.WeatherType, true, dto.Intensity);
                });
        }
    }
}
