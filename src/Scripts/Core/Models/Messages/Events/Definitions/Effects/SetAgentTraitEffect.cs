/*
 * Describes setting one basic trait of one agent to a value, formatting the description key with
 * the agent's name, the localized trait name and the value, in that order.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class SetAgentTraitEffect : IEventEffect
	{
		private readonly Agent _agent;
		private readonly BasicTraitType _traitType;
		private readonly int _value;

		public SetAgentTraitEffect(Agent agent, BasicTraitType traitType, int value)
		{
			_agent = agent;
			_traitType = traitType;
			_value = value;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_agent.Name, _traitType.ToNameLocaKey().Localize(), _value);
	}
}
