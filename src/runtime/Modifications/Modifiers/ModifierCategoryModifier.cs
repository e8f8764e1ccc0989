/*
 * Modifier id for a bare modifier category; its text is the category name alone, taken from the
 * categories. key built by ToNameLocaKey.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class ModifierCategoryModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;

        public ModifierCategoryModifier(ModifierCategoryId categoryId)
        {
            _categoryId = categoryId;
        }

        public string Localize()
        {
            return _categoryId.ToNameLocaKey().Localize();
        }
    }
}
