/*
 * Identifies each building upgrade by an explicit int, grouped under one comment per building.
 * Each group's values lie in their own block of ten: Beacon in 1–2, CopperFurnace in 12–13, and so
 * on up to Tinkery in 140–143. IBuildingUpgradeDefinition types both its Type and its Requires
 * list with this enum, so prerequisites are named by these members. No member is 0, so the default
 * value names no upgrade.
 */
namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
  public enum BuildingUpgradeType
  {
    // Beacon
    Beacon2EconomicalFlame = 1,
    Beacon3BrighterBeacon = 2,

    // CopperFurnace
    CopperFurnace3LeatherGloves = 12,
    CopperFurnace4BetterBellows = 13,

    // CopperOreMine
    CopperOreMine3FireSplitting = 22,
    CopperOreMine4MineCarts = 23,

    // CropFarm
    CropFarm2Range = 31,
    CropFarm2MoreFarmHands = 32,
    CropFarm4CopperScythes = 34,

    // CropField
    CropField3CropRotation = 42,
    
    // Excavation
    Excavation3SupportBeams = 52,
    Excavation4MappingTools = 53,

    // ExplorerPlatform
    ExplorerPlatform1ChargingTheShadows = 60,
    ExplorerPlatform2LastingTorches = 61,

    // HuntersHall
    HuntersHall1BoneKnives = 70,
    HuntersHall2SwiftStalkers = 71,

    // LumberCamp
    LumberCamp1SharperAxes = 80,
    LumberCamp2Forestry = 81,
    LumberCamp3WoodSplitters = 82,
    LumberCamp4CopperSaws = 83,

    // MedicineFarm Red/Green/Yellow
    MedicineFarm1QuickGrowth = 90,
    MedicineFarm3ImprovedLacing = 92,
    MedicineFarm4Distillers = 93,

    // SpiritLodge
    SpiritLodge2PowerfulVisions = 101,
    SpiritLodge4RitualMasks = 103,
    SpiritLodge4AllThoseColors = 104,

    // StonePit
    StonePit1MoreMasons = 110,
    StonePit2Crowbars = 111,

    // Tent
    Tent2HayBeds = 121,

    // TheFire
    TheFire2BrighterFire = 131,
    TheFire3FarShine = 132,

    // Tinkery
    Tinkery1PairTinkering = 140,
    Tinkery2ImprovedTools = 141,
    Tinkery3InfluentialInventions = 142,
    Tinker4MeasuringTools = 143,
  }
}
