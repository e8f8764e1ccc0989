/*
 * Builds the Tribe-table localization key for an employment type's display name from the enum
 * member's name, in the form "employment.<member>.name".
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Agents
{
    public static class AgentEmploymentTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this AgentEmploymentType agentEmploymentType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"employment.{agentEmploymentType}.name");
        }
    }
}
