/*
 * Builds the key for a category id in the Modifiers table as categories. followed by the value's
 * ToString text.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public static class ModifierCategoryIdExtensions
    {
        public static LocaKey ToNameLocaKey(this ModifierCategoryId modifierId)
        {
            return new(TableReferenceId.Modifiers, $"categories.{modifierId}");
        }
    }
}
