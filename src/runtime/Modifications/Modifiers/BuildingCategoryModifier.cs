/*
 * Modifier id pairing a modifier category with a building category.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class BuildingCategoryModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;
        private readonly BuildingCategory _buildingCategory;

        public BuildingCategoryModifier(
            ModifierCategoryId categoryId,
            BuildingCategory buildingCategory)
        {
            _categoryId = categoryId;
            _buildingCategory = buildingCategory;
        }

        public string Localize()
        {
            // The text is the building category name, one space, then the category name; with
            // names X and Y it reads "X Y".
            return _buildingCategory.ToNameLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
