/*
 * Each of the five personality traits is a tickable integer value with a change event, a
 * modification list, increase, decrease and set operations, and a disabled flag. IBasicTraits
 * holds one trait per BasicTraitType, looks a trait up by enum value and converts the set to a
 * BasicTraitsDto.
 */
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

using System.Collections.Generic;

namespace RALVALOR.Core.Attributes
{
    public delegate void BasicTraitChangedHandler();

    public enum BasicTraitType
    {
        Agreeableness,
        OpennessToExperience,
        Conscientiousness,
        Extraversion,
        Neuroticism
    }

    public interface IBasicTrait : ITickable
    {
        event BasicTraitChangedHandler OnChanged;

        int Value { get; set; }

        IEnumerable<Modification> Modifications { get; }

        void Increase(int amount);

        void Decrease(int amount);

        void Set(int value);
        
        bool IsDisabled { get; }
    }

    public interface IBasicTraits : ITickable
    {
        IBasicTrait Agreeableness { get; }
        IBasicTrait OpennessToExperience { get; }
        IBasicTrait Conscientiousness { get; }
        IBasicTrait Extraversion { get; }
        IBasicTrait Neuroticism { get; }

        /// <summary>
        /// Each of the five BasicTraitType members has a matching property above, so this lookup
        /// can return any of them by enum value.
        /// </summary>
        IBasicTrait ByType(BasicTraitType type);

        BasicTraitsDto ToDto();
        
        bool IsDisabled { get; }
    }
}
