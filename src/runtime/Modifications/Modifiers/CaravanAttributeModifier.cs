/*
 * Wraps a caravan attribute type as an IModifierId whose display text is the localized form of
 * that attribute's name key.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class CaravanAttributeModifier : IModifierId
    {
        private readonly CaravanAttributeType _caravanAttributeType;

        public CaravanAttributeModifier(CaravanAttributeType caravanAttributeType)
        {
            _caravanAttributeType = caravanAttributeType;
        }

        /// <summary>
        /// Maps the stored attribute to its name key, then localizes that key.
        /// </summary>
        public string Localize()
        {
            return _caravanAttributeType.ToNameLocaKey().Localize();
        }
    }
}
