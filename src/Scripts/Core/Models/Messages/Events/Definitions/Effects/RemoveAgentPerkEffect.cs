/*
 * Describes removing one perk from one agent, formatting this effect's description key with the
 * localized perk name and the agent's name. The name is read when Description is accessed, not
 * when the effect is built.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class RemoveAgentPerkEffect : IEventEffect
	{
		private readonly PerkType _perkType;
		private readonly Agent _agent;

		public RemoveAgentPerkEffect(PerkType perkType, Agent agent)
		{
			_perkType = perkType;
			_agent = agent;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_perkType.ToNameLocaKey().Localize(), _agent.Name);
	}
}
