/*
 * Builds Tribe-table localization keys for an agent attribute type from its enum member name:
 * "agent.<member>" for the name and "agent.<member>.description" for the description.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Agents
{
    public static class BasicTraitTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this AgentAttributeType type)
        {
            return new LocaKey(TableReferenceId.Tribe, $"agent.{type}");
        }

        public static LocaKey ToDescriptionLocaKey(this AgentAttributeType type)
        {
            return new LocaKey(TableReferenceId.Tribe, $"agent.{type}.description");
        }
    }
}
