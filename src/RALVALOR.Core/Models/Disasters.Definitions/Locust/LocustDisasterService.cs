/*
 * Carries out locust stages. A spawn stage spreads new hives over quadrants in proportion to their
 * explored tiles. A wave stage turns the current hive count into a relative food loss for each
 * granary quadrant, then clears the hives. The wave perk from balancing is added by a wave and
 * removed entirely by a spawn stage or by the disaster's end. Both handlers set the weather
 * intensity from the stage and the hive count, while separate calls start and stop the locust
 * weather.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceDeduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Weather;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.Disasters.Definitions.Locust
{
    public class LocustDisasterService : ILocustDisasterService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(LocustDisasterService));
        private readonly Balancing _balancing;
        private readonly ILocustHiveService _locustHiveService;
        private readonly IResourceDeductionOverTimeService _resourceDeductionOverTimeService;
        private readonly IPerkService _perkService;
        private readonly IWeatherService _weatherService;
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IBuildingService _buildingService;

        [Inject]
        public LocustDisasterService(Balancing balancing, ILocustHiveService locustHiveService,
            IResourceDeductionOverTimeService resourceDeductionOverTimeService, IPerkService perkService,
            IWeatherService weatherService, ITileExplorationService tileExplorationService,
            IBuildingService buildingService)
        {
            _balancing = balancing;
            _locustHiveService = locustHiveService;
            _resourceDeductionOverTimeService = resourceDeductionOverTimeService;
            _perkService = perkService;
            _weatherService = weatherService;
            _tileExplorationService = tileExplorationService;
            _buildingService = buildingService;
        }

        public void Handle(WaveLocustDisasterStageDefinition stage)
        {
            // Read before the hives are cleared below, so the food loss and the log use the count
            // at the wave's start. For example, 4 hives with the defaults 0.5 and 0.05 give a
            // fraction of 0.5 + 4 × 0.05 = 0.7.
            var locustHives = _locustHiveService.HiveCount;
            var foodLossFraction = stage.CalculateFoodLossFraction(locustHives);
            foreach (var quadrantId in QuadrantIds)
            {
                // Adds one deduction per quadrant, spread over the stage's duration.
                _resourceDeductionOverTimeService.AddRelativeDeduction(ResourceDeductionReason.LocustWave, quadrantId,
                    ResourceType.Food, foodLossFraction, stage.Duration);
            }

            // Runs before ClearAllHives because SetWeatherIntensity reads the live hive count.
            SetWeatherIntensity(stage);
            _locustHiveService.ClearAllHives();
            _perkService.Add(_balancing.Disasters.WavePerk);
            Logger.LogInfo(
                $"Start locust wave: remainingLocustHives={locustHives}, relative food deduction={foodLossFraction}, food deduction time={stage.Duration} and add perk {_balancing.Disasters.WavePerk}");
        }

        public void Handle(SpawnHivesLocustDisasterStageDefinition stage)
        {
            // The keys come from QuadrantIds, whose Distinct keeps ToDictionary from meeting a
            // duplicate key.
            var quadrantExploration =
                QuadrantIds.ToDictionary(key => key, _tileExplorationService.GetExplorationCount);
            foreach (var (quadrantId, numberOfHives) in stage.CalculateHiveSpawns(quadrantExploration))
            {
                _locustHiveService.SpawnHives(numberOfHives, quadrantId);
                Logger.LogInfo($"Spawning {numberOfHives} locust hives in {quadrantId}");
            }

            SetWeatherIntensity(stage);
            _perkService.RemoveAll(_balancing.Disasters.WavePerk);
            Logger.LogInfo($"Remove perk {_balancing.Disasters.WavePerk}");
        }

        public void StartLocustWeather()
        {
            _weatherService.Start(WeatherType.Locust);
        }

        public void StopLocustWeather()
        {
            _weatherService.Stop();
        }

        public void OnDisasterEnd()
        {
            _perkService.RemoveAll(_balancing.Disasters.WavePerk);
        }

        /// <summary>
        /// A spawn stage ignores the count and returns its fixed intensity, while a wave stage adds
        /// a per-hive amount to a base.
        /// </summary>
        private void SetWeatherIntensity(ILocustWeatherIntensityProvider intensityProvider)
            => _weatherService.Intensity = intensityProvider.CalculateWeatherIntensity(_locustHiveService.HiveCount);

        /// <summary>
        /// Recomputed on each use: the quadrants of all granaries plus the center quadrant, each
        /// listed once.
        /// </summary>
        private IEnumerable<QuadrantId> QuadrantIds =>
            _buildingService.GetBuildingsOfType<Granary>()
                .Select(building => building.QuadrantId)
                .Concat(new[] {QuadrantId.Center})
                .Distinct();
    }
}
