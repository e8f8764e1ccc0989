/*
 * Maps spiritual upgrade tree types to localization keys, an enabled flag, point resource types
 * and medicine types, and maps medicine resource types back to tree types. Red is the only type
 * IsEnabled reports as disabled. Each conversion throws ArgumentOutOfRangeException for values
 * outside the three listed colors.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public static class SpiritualGroupTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this SpiritualUpgradeTreeType treeType)
        {
            // The key is built from the enum name, so Yellow gives
            // "spiritualGroupTypes.Yellow.name" in the Tribe table. Renaming an enum value changes
            // the key.
            return new LocaKey(TableReferenceId.Tribe, $"spiritualGroupTypes.{treeType}.name");
        }

        public static LocaKey ToDescriptionLocaKey(this SpiritualUpgradeTreeType treeType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"spiritualGroupTypes.{treeType}.description");
        }

        /// <summary>
        /// Separate from the Enabled flag of the tree configuration that SpiritualUpgradesService
        /// checks.
        /// </summary>
        public static bool IsEnabled(this SpiritualUpgradeTreeType treeType)
        {
            return treeType switch
            {
                SpiritualUpgradeTreeType.Red => false,
                _ => true
            };
        }

        public static ResourceType ToResourceType(this SpiritualUpgradeTreeType treeType)
        {
            return treeType switch
            {
                SpiritualUpgradeTreeType.Yellow => ResourceType.YellowSpiritualPoints,
                SpiritualUpgradeTreeType.Red => ResourceType.RedSpiritualPoints,
                SpiritualUpgradeTreeType.Green => ResourceType.GreenSpiritualPoints,
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Only medicine resources map. A spiritual-point resource such as YellowSpiritualPoints
        /// throws here.
        /// </summary>
        public static SpiritualUpgradeTreeType ToSpiritualGroupType(this ResourceType type)
        {
            return type switch
            {
                ResourceType.YellowMedicine => SpiritualUpgradeTreeType.Yellow,
                ResourceType.RedMedicine => SpiritualUpgradeTreeType.Red,
                ResourceType.GreenMedicine => SpiritualUpgradeTreeType.Green,
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }

        public static MedicineType ToMedicineType(this SpiritualUpgradeTreeType treeType)
        {
            return treeType switch
            {
                SpiritualUpgradeTreeType.Yellow => MedicineType.Yellow,
                SpiritualUpgradeTreeType.Red => MedicineType.Red,
                SpiritualUpgradeTreeType.Green => MedicineType.Green,
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }
    }
}
