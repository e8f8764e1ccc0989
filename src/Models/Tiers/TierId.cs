/*
 * Builds the localization key for a tier's display name in the BuildingUpgrades table from the
 * enum member's name, giving "tiers.Tier1".
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Tiers
{
    public static class TierIdExtensions
    {
        public static LocaKey ToNameLocaKey(this TierId tierId)
        {
            return new LocaKey(TableReferenceId.BuildingUpgrades, $"tiers.{tierId}");
        }
    }
}
