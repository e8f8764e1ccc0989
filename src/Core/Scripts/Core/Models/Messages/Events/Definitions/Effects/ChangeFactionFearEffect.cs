/*
 * Describes a change to one faction's fear, formatting the change and the localized faction name
 * into its text.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class ChangeFactionFearEffect : IEventEffect
    {
        private readonly FactionType _factionType;
        private readonly int _change;

        public ChangeFactionFearEffect(FactionType factionType, int change)
        {
            _factionType = factionType;
            _change = change;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { change = _change, faction = _factionType.ToNameLocaKey().Localize() });
    }
}
