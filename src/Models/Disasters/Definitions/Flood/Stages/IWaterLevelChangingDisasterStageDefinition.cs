/*
 * A stage definition with a settable highest water level and a flag for whether it raises water.
 */
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages
{
    public interface IWaterLevelChangingDisasterStageDefinition
    {
        WaterLevel HighestWaterLevel { get; set; }
        bool RaisesWater { get; }
    }
}
