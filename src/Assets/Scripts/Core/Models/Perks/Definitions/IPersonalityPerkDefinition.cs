/*
 * A perk definition that decides whether it fits an agent's basic traits.
 */
using RALVALOR.Core.Attributes;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    public interface IPersonalityPerkDefinition : IPerkDefinition
    {
        bool Matches(IBasicTraits basicTraits);
    }
}
