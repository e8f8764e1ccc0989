/*
 * Modifier id pairing a caravan attribute with a caravan type; Localize joins the localized
 * caravan type name and the attribute name with one space, type first.
 */
using System.Diagnostics.CodeAnalysis;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class CaravanModifier : IModifierId
    {
        private readonly CaravanAttributeType _categoryId;
        private readonly CaravanType _type;

        public CaravanModifier(CaravanAttributeType categoryId, CaravanType caravanType)
        {
            _categoryId = categoryId;
            _type = caravanType;
        }

        public string Localize()
        {
            return _type.ToNameLocaKey().Localize() + " " + _categoryId.ToNameLocaKey().Localize();
        }
    }
}
