/*
 * The tribe's tickable fear, giving both the effective value and the base value, the modifications
 * behind them, and a change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Fear
{
    public delegate void TribeFearChangedHandler();
    
    public interface ITribeFear : ITickable
    {
        float Fear { get; }
        float FearBase { get; }
        IEnumerable<Modification> Modifications { get; }
        event TribeFearChangedHandler OnChanged;
    }
}
