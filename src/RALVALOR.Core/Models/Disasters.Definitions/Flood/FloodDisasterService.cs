/*
 * Carries out flood stages and rain by forwarding to the water and weather services. A raise stage
 * passes its target fraction of water tiles, while a lower stage passes nothing from the stage.
 * The rain methods start or stop the weather.
 */
using RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Models.Weather;
using Zenject;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood
{
    public class FloodDisasterService : IFloodDisasterService
    {
        private readonly IWaterService _waterService;
        private readonly IWeatherService _weatherService;

        [Inject]
        public FloodDisasterService(IWaterService waterService, IWeatherService weatherService)
        {
            _waterService = waterService;
            _weatherService = weatherService;
        }

        public void Handle(RaiseWaterLevelsFloodDisasterStageDefinition stage)
            => _waterService.RaiseWaterLevels(stage.NewPercentageOfTilesWithWater);

        public void Handle(LowerWaterLevelsFloodDisasterStageDefinition stage) => _waterService.LowerWaterLevels();

        public void StartLightRain() => _weatherService.Start(WeatherType.LightRain);

        /// <summary>
        /// Heavy rain starts with intensity 3, while light rain passes no intensity.
        /// </summary>
        public void StartHeavyRain() => _weatherService.Start(WeatherType.HeavyRain, intensity: 3);

        public void StopRain() => _weatherService.Stop();
    }
}
