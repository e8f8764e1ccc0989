/*
 * Modifier id for a tribe attribute; Localize returns only the localized attribute name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Tribe;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class TribeAttributeModifier : IModifierId
    {
        private readonly TribeAttributeType _tribeAttributeType;

        public TribeAttributeModifier(TribeAttributeType tribeAttributeType)
        {
            _tribeAttributeType = tribeAttributeType;
        }

        public string Localize()
        {
            return _tribeAttributeType.ToNameLocaKey().Localize();
        }
    }
}
