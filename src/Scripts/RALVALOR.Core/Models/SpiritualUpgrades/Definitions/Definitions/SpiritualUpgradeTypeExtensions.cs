/*
 * Maps each SpiritualUpgradeType value to the strings that styling and localization use. These are
 * a USS class name built from the kebab-cased value, name and lore keys in the SpiritualUpgrades
 * table, and whether a lore entry exists at all.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions
{
    public static class SpiritualUpgradeTypeExtensions
    {
        public static string ToUssClassName(this SpiritualUpgradeType type) =>
            $"spiritual-upgrade-icon-{type.ToKebabCase()}";

        /// <summary>
        /// The key is built from the enum member's name, so renaming a member changes its key, for
        /// example "spiritualUpgradeTypes.FocusCarcosa.name".
        /// </summary>
        public static LocaKey ToNameLocaKey(this SpiritualUpgradeType type) =>
            new(TableReferenceId.SpiritualUpgrades, $"spiritualUpgradeTypes.{type.ToString()}.name");


        public static LocaKey ToLoreLocaKey(this SpiritualUpgradeType type) =>
            new(TableReferenceId.SpiritualUpgrades, $"spiritualUpgradeTypes.{type.ToString()}.lore");


        /// <summary>
        /// Returns false for the eleven listed values, which are the same eleven definitions the
        /// red group serializes. Any other value, including one added later, falls to the default
        /// and returns true.
        /// </summary>
        public static bool HasLore(this SpiritualUpgradeType type) => type switch
        {
            SpiritualUpgradeType.NoBetrayalInDeed => false,
            SpiritualUpgradeType.NoBetrayalInWord => false,
            SpiritualUpgradeType.NoBetrayalInThought => false,
            SpiritualUpgradeType.KissOfDeath => false,
            SpiritualUpgradeType.PleasureDens => false,
            SpiritualUpgradeType.ComfortablyNumb => false,
            SpiritualUpgradeType.FreeOfPain => false,
            SpiritualUpgradeType.ChildrenToTheMother => false,
            SpiritualUpgradeType.WarmAndSafe => false,
            SpiritualUpgradeType.LessShame => false,
            SpiritualUpgradeType.LoveLetLoose => false,
            _ => true
        };
    }
}
