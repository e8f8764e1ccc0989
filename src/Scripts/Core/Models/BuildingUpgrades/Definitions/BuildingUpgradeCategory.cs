/*
 * Upgrade categories with explicit values between 1 and 20. No member is 0, so
 * default(BuildingUpgradeCategory) matches none of them.
 */
namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
  public enum BuildingUpgradeCategory
  {
    LumberCamp = 1,
    HuntersHall = 2,
    Tent = 3,
    TheFire = 4,
    SpiritLodge = 5,
    StonePit = 6,
    Tinkery = 7,
    ExplorerPlatform = 8,
    CropFarming = 9,
    Beacon = 10,
    Medicine = 11,
    Granary = 12,
    Stockpile = 13,
    OutpostFire = 14,
    TradePost = 15,
    Copper = 17,
    Excavation = 18,
    FloodBarrier = 19,
    ShepherdsGateway = 20,
  }
}
