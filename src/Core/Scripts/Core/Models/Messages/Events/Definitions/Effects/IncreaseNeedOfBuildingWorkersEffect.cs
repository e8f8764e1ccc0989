/*
 * Describes raising one need for the workers of a building type, formatting the need's short name,
 * the change and the building's localized name.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class IncreaseNeedOfBuildingWorkersEffect : IEventEffect
    {
        private readonly NeedType _needType;
        private readonly BuildingType _assignedBuilding;
        private readonly int _change;

        /// <summary>
        /// Argument order is need, building, change, unlike IncreaseNeedOfAllAgentsInFaction, whose
        /// constructor takes faction, need, change.
        /// </summary>
        public IncreaseNeedOfBuildingWorkersEffect(NeedType needType, BuildingType assignedBuilding, int change)
        {
            _needType = needType;
            _assignedBuilding = assignedBuilding;
            _change = change;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { need = _needType.ToShortLocaKey().Localize(), change = _change, building = _assignedBuilding.ToNameLocaKey().Localize() });
    }
}
