/*
 * Maps trait types to localization keys and to their per-type modifiers. Types without a mapping
 * throw ArgumentOutOfRangeException.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using RALVALOR.Core.Balancings.Agents.Personality;
    using RALVALOR.Core.Localization;

    public static class BasicTraitTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this BasicTraitType type)
        {
            // The key embeds the enum name. For example, Agreeableness gives
            // "personality.basicTraits.Agreeableness" in the Tribe table.
            return new LocaKey(TableReferenceId.Tribe, $"personality.basicTraits.{type}");
        }

        public static AgentBasicTraitModifiers GetModifiers(this BasicTraitType type, AgentBasicTraitsModifiers modifiers)
        {
            // Each type maps to its own modifier set. Any enum value outside the five listed types
            // throws rather than falling back.
            return type switch
            {
                BasicTraitType.Agreeableness => modifiers.Agreeableness,
                BasicTraitType.OpennessToExperience => modifiers.OpennessToExperience,
                BasicTraitType.Conscientiousness => modifiers.Conscientiousness,
                BasicTraitType.Extraversion => modifiers.Extraversion,
                BasicTraitType.Neuroticism => modifiers.Neuroticism,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, "Modifiers is not defined")
            };
        }
    }
}
