/*
 * The tribe's tickable panic as a charging value, with its own threshold modification list and a
 * change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    public delegate void TribePanicChangedHandler();
    
    public interface ITribePanic : ITickable
    {
        event TribePanicChangedHandler OnChanged;
        IChargingValue Value { get; }
        IEnumerable<Modification> ThresholdModifications { get; }
    }
}
