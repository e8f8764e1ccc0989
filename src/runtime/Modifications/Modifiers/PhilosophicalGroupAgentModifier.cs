/*
 * Modifier id for an agent attribute scoped to one philosophy; Localize returns the localized
 * philosophy name, one space, then the agent attribute name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Attributes;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class PhilosophicalGroupAgentModifier : IModifierId
    {
        private readonly PhilosophyType _philosophyType;
        private readonly AgentAttributeType _agentAttributeType;

        public PhilosophicalGroupAgentModifier(PhilosophyType philosophyType, AgentAttributeType agentAttributeType)
        {
            _philosophyType = philosophyType;
            _agentAttributeType = agentAttributeType;
        }

        public string Localize()
        {
            return _philosophyType.ToNameLocaKey().Localize() + " " + _agentAttributeType.ToNameLocaKey().Localize();
        }
    }
}
