/*
 * Describes an event effect that grants one perk to a group of agents, building its text on demand
 * from the perk's name, timing and effect plus the agents.
 */
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddAgentsPerkEffect : IEventEffect
    {
        private readonly PerkType _perkType;
        /// <summary>
        /// Both the agent names and the count come from this array, so count always matches the
        /// number of names listed.
        /// </summary>
        private readonly Agent[] _agents;

        public AddAgentsPerkEffect(PerkType perkType, Agent[] agents)
        {
            _perkType = perkType;
            _agents = agents;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new
            {
                perk = _perkType.ToNameLocaKey().Localize(),
                timing = _perkType.LocalizePerkTiming(),
                effect = _perkType.LocalizeEffect(),
                agents = _agents.Select(a => a.Name).ToArray(), count = _agents.Length
            });
    }
}
