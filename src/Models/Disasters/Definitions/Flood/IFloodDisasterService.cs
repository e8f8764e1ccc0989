/*
 * Applies raise and lower water-level stages through separate Handle overloads, and switches
 * between light rain, heavy rain and no rain.
 */
using RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood
{
    public interface IFloodDisasterService
    {
        void Handle(RaiseWaterLevelsFloodDisasterStageDefinition stage);
        void Handle(LowerWaterLevelsFloodDisasterStageDefinition stage);
        void StartLightRain();
        void StartHeavyRain();
        void StopRain();
    }
}
