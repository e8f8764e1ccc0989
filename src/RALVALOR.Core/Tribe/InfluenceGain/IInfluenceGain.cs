/*
 * Tickable influence gain: the current and base increase, an offset tied to the time since the
 * last riot, the modifications involved, and a change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.InfluenceGain
{
    public delegate void InfluenceGainChangedHandler();
    
    public interface IInfluenceGain : ITickable
    {
        event InfluenceGainChangedHandler OnChanged;
        float Increase { get; }
        float BaseIncrease { get; }
        float TimeSinceLastRiotIncreaseOffset { get; }
        IEnumerable<Modification> Modifications { get; }
    }
}
