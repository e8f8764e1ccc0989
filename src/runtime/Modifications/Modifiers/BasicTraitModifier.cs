/*
 * Modifier id for a basic trait type; its display text is just the localized trait name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Attributes;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class BasicTraitModifier : IModifierId
    {
        private readonly BasicTraitType _basicTraitType;

        public BasicTraitModifier(BasicTraitType basicTraitType)
        {
            _basicTraitType = basicTraitType;
        }

        public string Localize()
        {
            return _basicTraitType.ToNameLocaKey().Localize();
        }
    }
}
