/*
 * The three upgrade trees; Yellow is 0 and so the default value.
 */
namespace RALVALOR.Core.Models.SpiritualUpgrades;

public enum SpiritualUpgradeTreeType
{
    Yellow,
    Green,
    Red
}
