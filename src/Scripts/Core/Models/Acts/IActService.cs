/*
 * A tickable service that holds the current act, with change events, a start-tick lookup, and acts
 * keyed by tick.
 */
using System.Collections.Generic;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Acts
{
    public interface IActService : ITickable
    {
        event CurrentActChangedHandler OnCurrentActChanged;
        event ActChangedHandler OnActChanged;
        IAct CurrentAct { get; }
        int GetStartAtTick(ActId actId);
        IDictionary<int, IAct> ActBalancingsGroupedByTick { get; }
    }
}
