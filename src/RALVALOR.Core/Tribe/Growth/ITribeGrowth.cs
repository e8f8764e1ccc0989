/*
 * Tickable tribe growth built on a charging value. It reports the discontent change per tick and
 * the agent count against capacity. It keeps separate modification lists for growth, unlimited
 * capacity and the growth offset per fire radius above one, and gives that radius's effective
 * value.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    public delegate void TribeGrowthChangedHandler();
    
    public interface ITribeGrowth : ITickable
    {
        event TribeGrowthChangedHandler OnChange;
        IChargingValue Value { get; }
        float PerTickDiscontentChange { get; }
        int AgentCount { get; }
        int AgentCapacity { get; }
        IEnumerable<Modification> GrowthModifications { get; }
        IEnumerable<Modification> UnlimitedCapacityModifications { get; }
        IEnumerable<Modification> GrowthOffsetPerFireRadiusAboveOneModifications { get; }
        int TheFireRadiusAboveOneEffectiveRadius { get; }
    }
}
