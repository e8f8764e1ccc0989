/*
 * A perk tied to one agent need, with separate checks for applying and removing it, plus a
 * probability of application.
 */
using RALVALOR.Core.Attributes;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    public interface ILowNeedPerkDefinition : IPerkDefinition
    {
        NeedType NeedType { get; }

        bool ShouldApply(AgentNeeds needs);
        bool ShouldRemove(AgentNeeds needs);

        float ApplicationProbability { get; }
    }

}
