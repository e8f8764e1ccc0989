/*
 * Maps the four PhilosophyType values to their paired opposite, their localisation keys in the
 * Philosophies table, their founder perk and the faction of the same name. Any value outside those
 * four throws ArgumentOutOfRangeException, in every switch here.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public static class PhilosophyTypeExtensions
    {
        /// <summary>
        /// Opposites form two pairs, Protection with Improvement and Freedom with Control, so
        /// applying Opposite twice returns the input.
        /// </summary>
        public static PhilosophyType Opposite(this PhilosophyType type)
        {
            return type switch
            {
                PhilosophyType.Protection => PhilosophyType.Improvement,
                PhilosophyType.Improvement => PhilosophyType.Protection,
                PhilosophyType.Freedom => PhilosophyType.Control,
                PhilosophyType.Control => PhilosophyType.Freedom,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        /// <summary>
        /// The key is built from the enum member name, for example Freedom gives
        /// "types.Freedom.name", so renaming a member changes the key the table must hold.
        /// </summary>
        public static LocaKey ToNameLocaKey(this PhilosophyType type)
        {
            return new LocaKey(TableReferenceId.Philosophies, $"types.{type}.name");
        }

        /// <summary>
        /// Uses the same key scheme as ToNameLocaKey, with a lore suffix.
        /// </summary>
        public static LocaKey ToLoreLocaKey(this PhilosophyType type)
        {
            return new LocaKey(TableReferenceId.Philosophies, $"types.{type}.lore");
        }

        public static PerkType ToFounderPerkType(this PhilosophyType type)
        {
            return type switch
            {
                PhilosophyType.Protection => PerkType.ProtectionFounder,
                PhilosophyType.Improvement => PerkType.ImprovementFounder,
                PhilosophyType.Freedom => PerkType.FreedomFounder,
                PhilosophyType.Control => PerkType.ControlFounder,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        /// <summary>
        /// PhilosophicalFactionService relies on this to link each quadrant-scoped philosophy to
        /// its global faction.
        /// </summary>
        public static FactionType ToFaction(this PhilosophyType philosophyType)
        {
            return philosophyType switch
            {
                PhilosophyType.Protection => FactionType.Protection,
                PhilosophyType.Improvement => FactionType.Improvement,
                PhilosophyType.Freedom => FactionType.Freedom,
                PhilosophyType.Control => FactionType.Control,
                _ => throw new ArgumentOutOfRangeException(nameof(philosophyType), philosophyType, null)
            };
        }
    }
}
