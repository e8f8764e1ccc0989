/*
 * Describes disabling one faction; built like ActivateFactionEffect, with the faction's localized
 * name filling the faction placeholder of this class's own key.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DisableFactionEffect : IEventEffect
    {
        private readonly FactionType _factionType;

        public DisableFactionEffect(FactionType factionType) => _factionType = factionType;

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { faction = _factionType.ToNameLocaKey().Localize() });
    }
}
