/*
 * Describes destroying every building of one type, formatting the building type's localized name
 * into this class's description key; the type is fixed at construction.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DestroyAllBuildingsOfTypeEffect : IEventEffect
    {
        private readonly BuildingType _buildingType;

        public DestroyAllBuildingsOfTypeEffect(BuildingType buildingType) => _buildingType = buildingType;

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { building = _buildingType.ToNameLocaKey().Localize() });
    }
}
