/*
 * Describes an event effect that grants a perk to one quadrant, identified by its QuadrantId.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddQuadrantPerkEffect : IEventEffect
    {
        private readonly PerkType _perkType;
        private readonly QuadrantId _quadrantId;

        public AddQuadrantPerkEffect(PerkType perkType, QuadrantId quadrantId)
        {
            _perkType = perkType;
            _quadrantId = quadrantId;
        }

        /// <summary>
        /// Same perk name, timing and effect values as the other perk effects use, plus the
        /// quadrant's localized name as quadrant.
        /// </summary>
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { perk = _perkType.ToNameLocaKey().Localize(), timing = _perkType.LocalizePerkTiming(), effect = _perkType.LocalizeEffect(),
                quadrant = _quadrantId.ToNameLocaKey().Localize() });
    }
}
