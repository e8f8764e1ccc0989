/*
 * The tribe's tickable riot as a charging value. It keeps separate modification lists for the
 * threshold and for positive and negative change, and has a change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    public delegate void TribeRiotChangedHandler();
    
    public interface ITribeRiot : ITickable
    {
        event TribeRiotChangedHandler OnChanged;
        IChargingValue Value { get; }
        IEnumerable<Modification> ThresholdModifications { get; }
        IEnumerable<Modification> PositiveChangeModifications { get; }
        IEnumerable<Modification> NegativeChangeModifications { get; }
    }
}
