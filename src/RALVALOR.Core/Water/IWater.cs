/*
 * Exposes a water level and an event whose Tuple carries two WaterLevel values for each change.
 */
using System;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public delegate void WaterLevelChangedHandler(Tuple<WaterLevel, WaterLevel> levelChange);
    public interface IWater
    {
        event WaterLevelChangedHandler OnWaterLevelChanged;
        WaterLevel WaterLevel { get; }
    }
}
