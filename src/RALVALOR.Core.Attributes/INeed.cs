/*
 * One agent need, tagged by NeedType, held as a tickable integer value. It has satisfy, dissatisfy
 * and set operations, an enabled flag, a DTO form, and modification lists for increase,
 * satisfaction and full satisfaction.
 */
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

using System.Collections.Generic;

namespace RALVALOR.Core.Attributes
{
    public enum NeedType
    {
        Sleep,
        Food,
        Social,
        Spiritual
    }

    public interface INeed : IValue<int>, ITickable
    {
        NeedType Type { get; }

        void Satisfy(int amount);

        void Dissatisfy(int amount);

        void Set(int value);

        bool Enabled { get; }

        NeedDto ToDto();

        IEnumerable<Modification> NeedIncreaseModifications { get; }
        IEnumerable<Modification> NeedSatisfactionModifications { get; }

        IEnumerable<Modification> IsFullySatisfiedModification { get; }
    }
}
