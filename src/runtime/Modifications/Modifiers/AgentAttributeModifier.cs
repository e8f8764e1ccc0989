/*
 * Modifier id for an agent attribute; Localize returns only the localized name of the stored
 * attribute type, with no category text added.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class AgentAttributeModifier : IModifierId
    {
        private readonly AgentAttributeType _agentAttributeType;

        public AgentAttributeModifier(AgentAttributeType agentAttributeType)
        {
            _agentAttributeType = agentAttributeType;
        }

        public string Localize()
        {
            return _agentAttributeType.ToNameLocaKey().Localize();
        }
    }
}
