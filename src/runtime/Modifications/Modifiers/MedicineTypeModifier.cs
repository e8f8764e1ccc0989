/*
 * Modifier id pairing a modifier category with a medicine type; Localize puts the localized
 * medicine name before the category name, separated by one space.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Medicine;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class MedicineTypeModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;
        private readonly MedicineType _medicineType;

        public MedicineTypeModifier(
            ModifierCategoryId categoryId,
            MedicineType medicineType)
        {
            _categoryId = categoryId;
            _medicineType = medicineType;
        }

        public string Localize()
        {
            return _medicineType.ToNameLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
