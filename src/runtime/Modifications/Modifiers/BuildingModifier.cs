/*
 * Modifier id pairing a modifier category with one building type; Localize returns the localized
 * building name, a single space, then the localized category name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class BuildingModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;
        private readonly BuildingType _building;

        public BuildingModifier(ModifierCategoryId categoryId, BuildingType building)
        {
            _categoryId = categoryId;
            _building = building;
        }

        public string Localize()
        {
            return _building.ToNameLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
