/*
 * Describes an event effect that activates one faction, building its text from this class's
 * description key with the faction's localized name as the faction placeholder.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class ActivateFactionEffect : IEventEffect
    {
        private readonly FactionType _factionType;

        public ActivateFactionEffect(FactionType factionType)
        {
            _factionType = factionType;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { faction = _factionType.ToNameLocaKey().Localize() });
    }
}
