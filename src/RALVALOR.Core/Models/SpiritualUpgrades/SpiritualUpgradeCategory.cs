/*
 * Upgrade categories; the implicit values make Basic 0, the default.
 */
namespace RALVALOR.Core.Models.SpiritualUpgrades;

public enum SpiritualUpgradeCategory
{
    Basic,
    Relic,
    Final
}
