/*
 * Describes an event effect that gives a perk to workers of one building type.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddWorkerPerkEffect : IEventEffect
    {
        private readonly PerkType _perkType;
        private readonly BuildingType _assignedBuilding;
        
        public AddWorkerPerkEffect(PerkType perkType, BuildingType assignedBuilding)
        {
            _perkType = perkType;
            _assignedBuilding = assignedBuilding;
        }

        /// <summary>
        /// Unlike the other perk effects, only the effect text and building name are supplied; perk
        /// name and timing are left out.
        /// </summary>
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { effect = _perkType.LocalizeEffect(), building = _assignedBuilding.ToNameLocaKey().Localize() });
    }
}
