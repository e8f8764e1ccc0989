/*
 * Describes raising one need for every agent of a faction, formatting the need's short name, the
 * change and the faction's localized name into its text.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class IncreaseNeedOfAllAgentsInFaction : IEventEffect
    {
        private readonly FactionType _factionType;
        private readonly NeedType _needType;
        private readonly int _change;

        public IncreaseNeedOfAllAgentsInFaction(FactionType factionType, NeedType needType, int change)
        {
            _factionType = factionType;
            _needType = needType;
            _change = change;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { need = _needType.ToShortLocaKey().Localize(), change = _change, faction = _factionType.ToNameLocaKey().Localize() });
    }
}
