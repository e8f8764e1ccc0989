/*
 * Builds localization keys, a lore check and a style class name from the enum name of a building
 * upgrade type. Renaming a type member changes every key and class name it produces.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
    public static class BuildingUpgradeTypeExtensions
    {
        /// <summary>
        /// For example, Tent2HayBeds gives types.Tent2HayBeds.name in the BuildingUpgrades table.
        /// </summary>
        public static LocaKey ToNameLocaKey(this BuildingUpgradeType type) =>
            new LocaKey(TableReferenceId.BuildingUpgrades, $"types.{type}.name");

        public static LocaKey ToLoreLocaKey(this BuildingUpgradeType type) =>
            new LocaKey(TableReferenceId.BuildingUpgrades, $"types.{type}.lore");
        /// <summary>
        /// Only the two explorer platform types return false here.
        /// </summary>
        public static bool HasLore(this BuildingUpgradeType type)
        {
            switch (type)
            {
                case BuildingUpgradeType.ExplorerPlatform1ChargingTheShadows:
                case BuildingUpgradeType.ExplorerPlatform2LastingTorches:
                    return false;

                default:
                    return true;
            }
        }

        public static string ToUssClassName(this BuildingUpgradeType type) =>
            $"upgrade-icon-{type.ToKebabCase(true)}";
    }
}
