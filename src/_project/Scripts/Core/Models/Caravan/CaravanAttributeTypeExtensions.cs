/*
 * Builds the localization key for a caravan attribute type from its enum name in the modifiers
 * table.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Caravan
{
    public static class CaravanAttributeTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this CaravanAttributeType attributeType) => 
                    new LocaKey(TableReferenceId.Modifiers, $"caravanCategories.{attributeType}");
    }
}
