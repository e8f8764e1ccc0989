/*
 * Modifier id pairing a modifier category with a need; unlike the other pairs it uses the need's
 * short key, not its name key, before the category name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Attributes;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class NeedModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;
        private readonly NeedType _need;

        public NeedModifier(ModifierCategoryId categoryId, NeedType need)
        {
            _categoryId = categoryId;
            _need = need;
        }

        public string Localize()
        {
            return _need.ToShortLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
