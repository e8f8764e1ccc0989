using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class CaravanAttributeModifier : IModifierId
    {
        private readonly CaravanAttributeType _caravanAttributeTypeAttributeType;

        public CaravanAttributeModifier(CaravanAttributeType caravanAttributeType)
        {
            _caravanAttributeTypeAttributeType = caravanAttributeType;
        }

        public string Localize()
        {
            return _caravanAttributeTypeAttributeType.ToNameLocaKey().Localize();
        }
    }
}
