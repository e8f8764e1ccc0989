/*
 * Agent fear as a tickable float value with a change event, a base value, and general and
 * fear-gain modification lists.
 */
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

using System.Collections.Generic;

namespace RALVALOR.Core.Attributes
{
    public interface IAgentFear : IValue<float>, ITickable
    {
        float BaseValue { get; }

        IEnumerable<Modification> Modifications { get; }

        IEnumerable<Modification> FearGainModifications { get; }

        /// <summary>
        /// ChangeValue applies a relative delta, while SetValue replaces the value outright.
        /// </summary>
        void ChangeValue(float change);
        void SetValue(float value);

        /// <summary>
        /// The darkness flag and Change are read-only views next to the value itself.
        /// </summary>
        bool IsInTheDark { get; }

        float Change { get; }
        
        public void CalculateFear();
    }
}
