/*
 * Modifier id for an animal attribute, with its own helper that builds the name key.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class AnimalAttributeModifier : IModifierId
    {
        private readonly AnimalAttributeModifierId _animalAttributeId;

        public AnimalAttributeModifier(AnimalAttributeModifierId animalAttributeId)
        {
            _animalAttributeId = animalAttributeId;
        }

        public string Localize()
        {
            return _animalAttributeId.ToNameLocaKey().Localize();
        }
    }

    public static class AnimalAttributeModifierIdExtensions
    {
        public static LocaKey ToNameLocaKey(this AnimalAttributeModifierId modifierId)
        {
            // The key is animalModifiers. followed by the value's ToString text, looked up in the
            // Modifiers table, so renaming a value changes the key it needs.
            return new(TableReferenceId.Modifiers, $"animalModifiers.{modifierId}");
        }
    }
}
