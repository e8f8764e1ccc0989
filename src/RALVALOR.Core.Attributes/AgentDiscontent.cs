/*
 * Agent discontent as a tickable float value with a change event, a base value, its modifications
 * and an explicit recalculation call.
 */
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

using System.Collections.Generic;

namespace RALVALOR.Core.Attributes
{
    public interface IAgentDiscontent : IValue<float>, ITickable
    {
        float BaseValue { get; }

        IEnumerable<Modification> Modifications { get; }

        public void CalculateDiscontent();
    }
}
