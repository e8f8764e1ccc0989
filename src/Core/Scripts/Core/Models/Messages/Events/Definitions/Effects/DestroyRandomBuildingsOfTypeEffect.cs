/*
 * Describes destroying a number of random buildings of one type, formatting the count and the
 * building type's localized name into its text.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DestroyRandomBuildingsOfTypeEffect : IEventEffect
    {
        private readonly int _count;
        private readonly BuildingType _buildingType;

        /// <summary>
        /// Count comes first in the constructor, building type second.
        /// </summary>
        public DestroyRandomBuildingsOfTypeEffect(int count, BuildingType buildingType)
        {
            _count = count;
            _buildingType = buildingType;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { count = _count, building = _buildingType.ToNameLocaKey().Localize() });
    }
}
