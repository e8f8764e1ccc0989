/*
 * Modifier id pairing a modifier category with a philosophy type; the display text is the
 * philosophy name, a space, and then the category name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions.Philosophical;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class PhilosophyTypeModifier : IModifierId
    {
        private readonly ModifierCategoryId _categoryId;
        private readonly PhilosophyType _philosophyType;

        public PhilosophyTypeModifier(
            ModifierCategoryId categoryId,
            PhilosophyType philosophyType)
        {
            _categoryId = categoryId;
            _philosophyType = philosophyType;
        }

        public string Localize()
        {
            return _philosophyType.ToNameLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
