/*
 * Modifier id for an agent attribute scoped to one faction; Localize returns the localized faction
 * name, a space, then the attribute name, so the result always has both parts in that order.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class FactionAgentModifier : IModifierId
    {
        private readonly FactionType _factionType;
        private readonly AgentAttributeType _agentAttributeType;

        public FactionAgentModifier(FactionType factionType, AgentAttributeType agentAttributeType)
        {
            _factionType = factionType;
            _agentAttributeType = agentAttributeType;
        }

        public string Localize()
        {
            return _factionType.ToNameLocaKey().Localize() + " " + _agentAttributeType.ToNameLocaKey().Localize();
        }
    }
}
