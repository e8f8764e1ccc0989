/*
 * Maps each building upgrade category to the localization key used as its display name. Categories
 * that share a building's name reuse that building's own name key, and Copper reuses the copper
 * resource's name key. Any other category gets a key built in the BuildingUpgrades table. A
 * category's label therefore changes whenever the text of its building or resource changes.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
    public static class BuildingUpgradeCategoryExtensions
    {
        /// <summary>
        /// The matched cases call the ToNameLocaKey extension of BuildingType or ResourceType, not
        /// this method, so there is no recursion. A new category added to the enum without a case
        /// here falls through to the default key.
        /// </summary>
        public static LocaKey ToNameLocaKey(this BuildingUpgradeCategory category)
        {
            switch (category)
            {
                case BuildingUpgradeCategory.Beacon:
                    return BuildingType.Beacon.ToNameLocaKey();

                case BuildingUpgradeCategory.Excavation:
                    return BuildingType.Excavation.ToNameLocaKey();

                case BuildingUpgradeCategory.ExplorerPlatform:
                    return BuildingType.ExplorerPlatform.ToNameLocaKey();

                case BuildingUpgradeCategory.FloodBarrier:
                    return BuildingType.FloodBarrier.ToNameLocaKey();

                case BuildingUpgradeCategory.Granary:
                    return BuildingType.Granary.ToNameLocaKey();

                case BuildingUpgradeCategory.HuntersHall:
                    return BuildingType.HuntersHall.ToNameLocaKey();

                case BuildingUpgradeCategory.ShepherdsGateway:
                    return BuildingType.ShepherdsGateway.ToNameLocaKey();

                // categories matching with a building... 

                case BuildingUpgradeCategory.LumberCamp:
                    return BuildingType.LumberCamp.ToNameLocaKey();

                case BuildingUpgradeCategory.SpiritLodge:
                    return BuildingType.SpiritLodge.ToNameLocaKey();

                case BuildingUpgradeCategory.Stockpile:
                    return BuildingType.Stockpile.ToNameLocaKey();

                case BuildingUpgradeCategory.StonePit:
                    return BuildingType.StonePit.ToNameLocaKey();

                case BuildingUpgradeCategory.Tent:
                    return BuildingType.Tent.ToNameLocaKey();

                case BuildingUpgradeCategory.TheFire:
                    return BuildingType.TheFire.ToNameLocaKey();

                case BuildingUpgradeCategory.Tinkery:
                    return BuildingType.Tinkery.ToNameLocaKey();

                case BuildingUpgradeCategory.TradePost:
                    return BuildingType.TradePost.ToNameLocaKey();

                case BuildingUpgradeCategory.OutpostFire:
                    return BuildingType.OutpostFire.ToNameLocaKey();

                // fix names of resource upgrades
                case BuildingUpgradeCategory.Copper:
                    return ResourceType.Copper.ToNameLocaKey();

                default:
                    // The enum member's name is put into the key as written, so a member named Foo
                    // with no case yields categories.Foo in the BuildingUpgrades table. Renaming
                    // such a member changes its key.
                    return new LocaKey(TableReferenceId.BuildingUpgrades, $"categories.{category}");
            }
        }
    }
}
