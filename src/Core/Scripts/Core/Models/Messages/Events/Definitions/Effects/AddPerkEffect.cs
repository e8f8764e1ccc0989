/*
 * Describes an event effect that grants a single perk with no target listed, formatting the perk's
 * localized name, timing and effect text into this class's description key.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddPerkEffect : IEventEffect
    {
        private readonly PerkType _perkType;

        public AddPerkEffect(PerkType perkType)
        {
            _perkType = perkType;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { perk = _perkType.ToNameLocaKey().Localize(), timing = _perkType.LocalizePerkTiming(), effect = _perkType.LocalizeEffect() });
    }
}
