/*
 * Handles locust wave and hive-spawning stages, starts and stops locust weather, and reacts to the
 * end of the disaster. A separate provider maps a hive count to a float weather intensity.
 */
using RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages;

namespace RALVALOR.Core.Models.Disasters.Definitions.Locust
{
    public interface ILocustDisasterService
    {
        void Handle(WaveLocustDisasterStageDefinition stage);
        void Handle(SpawnHivesLocustDisasterStageDefinition stage);
        void StartLocustWeather();
        void StopLocustWeather();
        void OnDisasterEnd();
    }

    public interface ILocustWeatherIntensityProvider
    {
        float CalculateWeatherIntensity(int hiveCount);
    }
}
