/*
 * Describes an event effect granting a perk to several factions, listing each faction's localized
 * name with the perk's name, timing and effect text.
 */
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddFactionPerkEffect : IEventEffect
    {
        private readonly PerkType _perkType;
        private readonly FactionType[] _factionTypes;

        public AddFactionPerkEffect(PerkType perkType, FactionType[] factionTypes)
        {
            _perkType = perkType;
            _factionTypes = factionTypes;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new
            {
                perk = _perkType.ToNameLocaKey().Localize(), 
                timing = _perkType.LocalizePerkTiming(),
                effect = _perkType.LocalizeEffect(), 
                factions = _factionTypes.Select(f => f.ToNameLocaKey().Localize()).ToArray()
            });
    }
}
