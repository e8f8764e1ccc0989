/*
 * Describes a change in one agent's opinion of a faction, filling the agent's name, the localized
 * faction name and the change into its text.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class ChangeFactionOpinionEffect : IEventEffect
    {
        private readonly Agent _agent;
        private readonly FactionType _faction;
        private readonly int _change;

        public ChangeFactionOpinionEffect(Agent agent, FactionType factionType, int change)
        {
            _faction = factionType;
            _agent = agent;
            _change = change;
        }
            
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { agent = _agent.Name, faction = _faction.ToNameLocaKey().Localize(), change = _change });
    }
}
