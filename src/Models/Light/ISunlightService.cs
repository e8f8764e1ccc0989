/*
 * Tickable sun model. It exposes the current TimeOfDay and an int light intensity, each with a
 * change event, the modifications behind that intensity, two sun angles, and a lookup from hour to
 * TimeOfDay.
 */
using System.Collections.Generic;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Light
{
    public interface ISunlightService : ITickable
    {
        event TimeOfDayChangedHandler OnTimeOfDayChanged;
        event SunLightIntensityChangedHandler OnLightIntensityChanged;
        TimeOfDay TimeOfDay { get; }
        int LightIntensity { get; }
        IEnumerable<Modification> LightIntensityModifications { get; } 
        float SunAngleY { get; }
        float SunAngleX { get; }
        TimeOfDay GetTimeOfDay(int hour);
    }
}
