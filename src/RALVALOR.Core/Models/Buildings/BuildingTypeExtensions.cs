/*
 * Maps each BuildingType value to the data and rules the rest of the game needs: localization
 * keys, a class name string, a cycling order, the extra grid tiles a building occupies,
 * walkability, placement rules, modifier and balancing lookups, upgrade categories, runtime
 * classes and audio event names. Most members are pure switch expressions whose default arm
 * throws, so an unlisted value fails loudly rather than mapping to something arbitrary. The only
 * shared state is SortedBuildingTypes, built once from SortIndex and read by Next and Previous to
 * cycle with wrap-around. The two CanBePlacedAt overloads run the same early rejections before a
 * per-type terrain rule; the second also rejects locust hives and takes a caller-supplied area
 * function for crop fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Buildings
{
  public static class BuildingTypeExtensions
  {
    /// <summary>
    /// The result is "building-" followed by whatever ToKebabCase returns for the enum name, so
    /// renaming an enum member changes this string and any selector that matches it.
    /// </summary>
    public static string ToUssClassName(this BuildingType buildingType) =>
      $"building-{buildingType.ToKebabCase(true)}";

    /// <summary>
    /// The key is built from the enum member name, so BuildingType.Tent gives "types.Tent.name" in
    /// the Buildings table; renaming a member breaks the lookup unless the table key is renamed
    /// too.
    /// </summary>
    public static LocaKey ToNameLocaKey(this BuildingType buildingType) => new(
      TableReferenceId.Buildings,
      $"types.{buildingType}.name"
    );

    public static LocaKey ToDescriptionLocaKey(this BuildingType buildingType) => new(
      TableReferenceId.Buildings,
      $"types.{buildingType}.description"
    );

    /// <summary>
    /// A key is produced for every type, but callers should check HasLore first, since
    /// RedMedicineFarm is marked as having none.
    /// </summary>
    public static LocaKey ToLoreLocaKey(this BuildingType buildingType) => new(
      TableReferenceId.Buildings,
      $"types.{buildingType}.lore"
    );

    /// <summary>
    /// Only RedMedicineFarm is excluded; every other value, including any member added later,
    /// reports true.
    /// </summary>
    public static bool HasLore(this BuildingType buildingType) => buildingType switch
    {
      BuildingType.RedMedicineFarm => false,
      _ => true
    };

    /// <summary>
    /// Built once when the class is first used, from the values Enums.GetValues returns, ordered by
    /// SortIndex. Because SortIndex throws for any value missing from its table, adding an enum
    /// member without an index makes this initializer fail and every member of the class unusable.
    /// </summary>
    private static readonly BuildingType[] SortedBuildingTypes = Enums
      .GetValues<BuildingType>()
      .OrderBy(value => value.SortIndex())
      .ToArray();

    /// <summary>
    /// Steps forward through SortedBuildingTypes and wraps at the end, so repeated calls cycle
    /// through all types in SortIndex order.
    /// </summary>
    public static BuildingType Next(this BuildingType type)
    {
      var sortedTypes = SortedBuildingTypes;
      var nextIndex = Array.IndexOf(sortedTypes, type) + 1;

      // When type is last in the order (ShepherdsGateway with the table below), nextIndex equals
      // the array length and the cycle wraps to the first entry, Stockpile.
      return nextIndex == sortedTypes.Length
        ? sortedTypes[0]
        : sortedTypes[nextIndex];
    }

    /// <summary>
    /// Mirror of Next: steps backward through SortedBuildingTypes and wraps at the start.
    /// </summary>
    public static BuildingType Previous(this BuildingType type)
    {
      var sortedTypes = SortedBuildingTypes;
      var nextIndex = Array.IndexOf(sortedTypes, type) - 1;

      // For the first entry, Stockpile, IndexOf gives 0, so the index becomes -1 and the last
      // entry is returned through the from-end index ^1.
      return nextIndex == -1
        ? sortedTypes[^1]
        : sortedTypes[nextIndex];
    }

    /// <summary>
    /// Only the relative order of these numbers matters, because they are used solely as the
    /// OrderBy key for SortedBuildingTypes; a new member needs an entry here or the default arm
    /// throws.
    /// </summary>
    private static int SortIndex(this BuildingType buildingType) => buildingType switch
    {
      BuildingType.Stockpile           => 1,
      BuildingType.Granary             => 2,
      BuildingType.TheFire             => 3,
      BuildingType.Beacon              => 4,
      BuildingType.Tent                => 5,
      BuildingType.LumberCamp          => 6,
      BuildingType.StonePit            => 7,
      BuildingType.HuntersHall         => 8,
      BuildingType.CropFarm            => 9,
      BuildingType.CropField           => 10,
      BuildingType.ExplorerPlatform    => 11,
      BuildingType.Tinkery             => 12,
      BuildingType.SpiritLodge         => 13,
      BuildingType.GreenMedicineFarm   => 14,
      BuildingType.RedMedicineFarm     => 15,
      BuildingType.YellowMedicineFarm  => 16,
      BuildingType.OutpostFire         => 17,
      BuildingType.TradePost           => 18,
      BuildingType.CopperOreMine       => 19,
      BuildingType.CopperFurnace       => 20,
      BuildingType.Excavation          => 21,
      BuildingType.FloodBarrier        => 22,
      BuildingType.ShepherdsGateway    => 23,
      _ => throw new ArgumentOutOfRangeException(nameof(buildingType), buildingType, null)
    };


    /// <summary>
    /// Yields the tiles a building covers besides its center, which is never part of the output. It
    /// is an iterator, so nothing runs until the result is enumerated, and every type without a
    /// case, such as Tent or LumberCamp, yields nothing and so occupies its center tile alone.
    /// </summary>
    public static IEnumerable<Position> AdditionalPositions(this BuildingType type, Position center)
    {
      switch (type)
      {
        // Three extra tiles, giving a four-tile footprint together with the center.
        case BuildingType.SpiritLodge:
          yield return center.Right;
          yield return center.DownRight;
          yield return center.DownRight.Right;
          break;
        // Both types share the same two-tile footprint: the center and its right neighbour.
        case BuildingType.Stockpile:
        case BuildingType.Granary:
          yield return center.Right;
          break;
        // Three extra tiles, so a StonePit covers four tiles in all; the center itself must be a
        // RockTile, but these extra tiles are not checked by CanBePlacedAt.
        case BuildingType.StonePit:
          yield return center.Right;
          yield return center.DownRight;
          yield return center.Right.DownRight;
          break;
        // The six direct neighbours plus, for each direction, two tiles one step further out: 6 +
        // 12 = 18 positions, so with the center the building covers a 19-tile area of radius two.
        case BuildingType.TheFire:
          yield return center.Left;
          yield return center.Left.Left;
          yield return center.Left.UpLeft;
          yield return center.UpLeft;
          yield return center.UpLeft.UpLeft;
          yield return center.UpLeft.UpRight;
          yield return center.UpRight;
          yield return center.UpRight.UpRight;
          yield return center.UpRight.Right;
          yield return center.Right;
          yield return center.Right.Right;
          yield return center.Right.DownRight;
          yield return center.DownRight;
          yield return center.DownRight.DownRight;
          yield return center.DownRight.DownLeft;
          yield return center.DownLeft;
          yield return center.DownLeft.DownLeft;
          yield return center.DownLeft.Left;
          break;
        // Same 18 positions as TheFire, written out separately, so editing one list leaves the
        // other footprint as it was.
        case BuildingType.OutpostFire:
          yield return center.Left;
          yield return center.Left.Left;
          yield return center.Left.UpLeft;
          yield return center.UpLeft;
          yield return center.UpLeft.UpLeft;
          yield return center.UpLeft.UpRight;
          yield return center.UpRight;
          yield return center.UpRight.UpRight;
          yield return center.UpRight.Right;
          yield return center.Right;
          yield return center.Right.Right;
          yield return center.Right.DownRight;
          yield return center.DownRight;
          yield return center.DownRight.DownRight;
          yield return center.DownRight.DownLeft;
          yield return center.DownLeft;
          yield return center.DownLeft.DownLeft;
          yield return center.DownLeft.Left;
          break;
        // Five extra tiles: both horizontal neighbours, the upper-left neighbour, and the tiles
        // reached by UpLeft from the left and from the right neighbour.
        case BuildingType.TradePost:
          yield return center.Left;
          yield return center.Right;
          yield return center.Left.UpLeft;
          yield return center.UpLeft;
          yield return center.Right.UpLeft;
          break;
        // All six direct neighbours, starting from the left; Excavation below covers the same set
        // in a different order.
        case BuildingType.CopperFurnace:
          yield return center.Left;
          yield return center.UpLeft;
          yield return center.UpRight;
          yield return center.Right;
          yield return center.DownRight;
          yield return center.DownLeft;
          break;
        // The same six neighbours as CopperFurnace, starting at UpRight; only callers that depend
        // on enumeration order would see a difference.
        case BuildingType.Excavation:
          yield return center.UpRight;
          yield return center.Right;
          yield return center.DownRight;
          yield return center.DownLeft;
          yield return center.Left;
          yield return center.UpLeft;
          break;
        // Two tiles below the center, giving a three-tile footprint.
        case BuildingType.ShepherdsGateway:
          yield return center.DownLeft;
          yield return center.DownRight;
          break;
      }
    }

    /// <summary>
    /// Agents may walk on every position except the center tile of TheFire or OutpostFire. The
    /// method does not check that positionInQuestion lies inside the footprint, so for those two
    /// types any position other than the center returns true, and every other type returns true
    /// everywhere. Equality uses Position.Equals.
    /// </summary>
    public static bool CanByWalkedOnByAgent(
      this BuildingType type,
      Position centerOfBuilding,
      Position positionInQuestion
    ) => type switch
    {
      BuildingType.TheFire => !centerOfBuilding.Equals(positionInQuestion),
      BuildingType.OutpostFire => !centerOfBuilding.Equals(positionInQuestion),
      _ => true
    };

    /// <summary>
    /// Gives the same answer as CanByWalkedOnByAgent for every input; as a separate method, a
    /// change to one rule leaves the other unchanged.
    /// </summary>
    public static bool CanByWalkedOnByCaravan(
      this BuildingType type,
      Position centerOfBuilding,
      Position positionInQuestion
    ) => type switch
    {
      BuildingType.TheFire => !centerOfBuilding.Equals(positionInQuestion),
      BuildingType.OutpostFire => !centerOfBuilding.Equals(positionInQuestion),
      _ => true
    };

    /// <summary>
    /// Placement rule without locust hive or crop farm area checks. Generic rejections run first:
    /// an occupied tile, an unexplored tile, a tile with trees, or a tile next to a ruin, unless
    /// the type is Excavation. Only then does the per-type terrain rule decide. CropField has no
    /// special case here and falls through to the plain-or-forest default.
    /// </summary>
    public static bool CanBePlacedAt(this BuildingType type, ITile tile)
    {
      if (tile.Building.IsPresent)
      {
        return false;
      }

      if (!tile.IsExplored)
      {
        return false;
      }

      if (!tile.Resources.Trees.IsEmpty)
      {
        return false;
      }

      // Any ruin neighbour blocks every type except Excavation; for example, a Tent on a PlainTile
      // next to a RuinTile returns false here.
      if (IsSurroundingRuinTile(tile) && type != BuildingType.Excavation)
      {
        return false;
      }

      // Inside each arm, "PlainTile or ForestTile" is one pattern on a single is-test, so && joins
      // two whole conditions. Example: a GreenMedicineFarm on a PlainTile with a ToadPondTile
      // neighbour passes, while the same farm on a RockTile fails. StonePit needs only a RockTile,
      // with no neighbour rule.
      return type switch
      {
        BuildingType.YellowMedicineFarm => tile.NeighbouringTilesExclusive.Any(t => t is MushroomSwampTile) &&
                                           tile is PlainTile or ForestTile,
        BuildingType.GreenMedicineFarm => tile.NeighbouringTilesExclusive.Any(t => t is ToadPondTile) &&
                                          tile is PlainTile or ForestTile,
        BuildingType.RedMedicineFarm => tile.NeighbouringTilesExclusive.Any(t => t is PoppyFieldTile) &&
                                        tile is PlainTile or ForestTile,
        BuildingType.StonePit => tile is RockTile,
        BuildingType.CopperOreMine => tile.NeighbouringTilesExclusive.Any(t => t is CopperOreTile) &&
                                      tile is PlainTile or ForestTile,
        BuildingType.Excavation => tile is RuinTile || tile.NeighbouringTilesExclusive.Any(t => t is RuinTile),
        _ => tile is PlainTile or ForestTile
      };
    }

    /// <summary>
    /// Stricter overload. It adds a locust hive rejection, and it requires a CropField to stand
    /// inside the area that areaPositionsFunc returns for CropFarm. The generic checks run in a
    /// different order than the first overload, but each one simply returns false, so the order
    /// does not change the result.
    /// </summary>
    public static bool CanBePlacedAt(this BuildingType type, ITile tile, Func<BuildingType, IEnumerable<Position>> areaPositionsFunc)
    {
      if (!tile.IsExplored)
      {
        return false;
      }

      if (tile.Building.IsPresent)
      {
        return false;
      }

      if (!tile.Resources.Trees.IsEmpty)
      {
        return false;
      }

      if (IsSurroundingRuinTile(tile) && type != BuildingType.Excavation)
      {
        return false;
      }

      // The first overload has no such check, so the two overloads disagree on a hive tile that
      // passes every other rule.
      if (tile.LocustHive.IsPresent)
      {
        return false;
      }

      // areaPositionsFunc is called only in the CropField arm, and it is called on every such
      // check. Contains uses the default equality of Position. Example: a PlainTile whose Position
      // is in the set returned for CropFarm passes; the same tile outside that set fails.
      return type switch
      {
        BuildingType.YellowMedicineFarm => tile is PlainTile or ForestTile &&
                                           tile.NeighbouringTilesExclusive.Any(t => t is MushroomSwampTile),
        BuildingType.GreenMedicineFarm => tile is PlainTile or ForestTile &&
                                          tile.NeighbouringTilesExclusive.Any(t => t is ToadPondTile),
        BuildingType.RedMedicineFarm => tile is PlainTile or ForestTile &&
                                        tile.NeighbouringTilesExclusive.Any(t => t is PoppyFieldTile),
        BuildingType.StonePit => tile is RockTile,
        BuildingType.CropField => tile is PlainTile or ForestTile &&
                                  areaPositionsFunc(BuildingType.CropFarm).Contains(tile.Position),
        BuildingType.CopperOreMine => tile is PlainTile or ForestTile &&
                                      tile.NeighbouringTilesExclusive.Any(t => t is CopperOreTile),
        BuildingType.Excavation => tile is RuinTile || IsSurroundingRuinTile(tile),
        _ => tile is PlainTile or ForestTile
      };
    }

    /// <summary>
    /// True when any tile in NeighbouringTilesExclusive is a RuinTile. Both placement overloads use
    /// it for their generic ruin rejection, and the second overload also uses it for its Excavation
    /// rule.
    /// </summary>
    private static bool IsSurroundingRuinTile(ITile tile) => tile
      .NeighbouringTilesExclusive
      .Any(t => t is RuinTile);

    /// <summary>
    /// Returns the per-type entry of the aggregate BuildingsModifiers. Every type that has a
    /// SortIndex is covered; any other value throws ArgumentException.
    /// </summary>
    public static BuildingModifiers GetModifiers(
      this BuildingType type,
      BuildingsModifiers modifiers
    ) => type switch
    {
      BuildingType.Beacon => modifiers.Beacon,
      BuildingType.CopperFurnace => modifiers.CopperFurnace,
      BuildingType.CopperOreMine => modifiers.CopperOreMine,
      BuildingType.CropFarm => modifiers.CropFarm,
      BuildingType.CropField => modifiers.CropField,
      BuildingType.Excavation => modifiers.Excavation,
      BuildingType.ExplorerPlatform => modifiers.ExplorerPlatform,
      BuildingType.FloodBarrier => modifiers.FloodBarrier,
      BuildingType.Granary => modifiers.Granary,
      BuildingType.GreenMedicineFarm => modifiers.GreenMedicineFarm,
      BuildingType.ShepherdsGateway => modifiers.ShepherdsGateway,
      BuildingType.HuntersHall => modifiers.HuntersHall,
      BuildingType.LumberCamp => modifiers.LumberCamp,
      BuildingType.OutpostFire => modifiers.OutpostFire,
      BuildingType.RedMedicineFarm => modifiers.RedMedicineFarm,
      BuildingType.SpiritLodge => modifiers.SpiritLodge,
      BuildingType.Stockpile => modifiers.Stockpile,
      BuildingType.StonePit => modifiers.StonePit,
      BuildingType.Tent => modifiers.Tent,
      BuildingType.TheFire => modifiers.TheFire,
      BuildingType.Tinkery => modifiers.Tinkery,
      BuildingType.TradePost => modifiers.TradePost,
      BuildingType.YellowMedicineFarm => modifiers.YellowMedicineFarm,
      _ => throw new ArgumentException("Invalid type", nameof(type))
    };

    /// <summary>
    /// Ten types report production: the copper pair, CropFarm, Excavation, the three medicine
    /// farms, HuntersHall, LumberCamp and StonePit. CropField and all others fall to false.
    /// </summary>
    public static bool HasProduction(
      this BuildingType type
    ) => type switch
    {
      BuildingType.CopperFurnace => true,
      BuildingType.CopperOreMine => true,
      BuildingType.CropFarm => true,
      BuildingType.Excavation => true,
      BuildingType.GreenMedicineFarm => true,
      BuildingType.HuntersHall => true,
      BuildingType.LumberCamp => true,
      BuildingType.RedMedicineFarm => true,
      BuildingType.StonePit => true,
      BuildingType.YellowMedicineFarm => true,
      _ => false
    };


    /// <summary>
    /// Tinkery is the only type that reports research; every other value returns false.
    /// </summary>
    public static bool HasResearch(
      this BuildingType type
    ) => type switch
    {
      BuildingType.Tinkery => true,
      _ => false
    };

    /// <summary>
    /// Covers sixteen types. Beacon, CropField, FloodBarrier, ShepherdsGateway, Tent, TheFire and
    /// OutpostFire have no arm and throw an ArgumentException with no message, so callers must pass
    /// only the listed types, for example by checking HasProduction or a similar rule first.
    /// </summary>
    public static TaskModifiers GetTaskModifiers(
      this BuildingType type,
      BuildingsModifiers modifiers
    ) => type switch
    {
      BuildingType.CopperFurnace => modifiers.CopperFurnace.Task,
      BuildingType.CopperOreMine => modifiers.CopperOreMine.Task,
      BuildingType.CropFarm => modifiers.CropFarm.Task,
      BuildingType.Excavation => modifiers.Excavation.Task,
      BuildingType.ExplorerPlatform => modifiers.ExplorerPlatform.Task,
      BuildingType.Granary => modifiers.Granary.Task,
      BuildingType.GreenMedicineFarm => modifiers.GreenMedicineFarm.Task,
      BuildingType.HuntersHall => modifiers.HuntersHall.Task,
      BuildingType.LumberCamp => modifiers.LumberCamp.Task,
      BuildingType.RedMedicineFarm => modifiers.RedMedicineFarm.Task,
      BuildingType.SpiritLodge => modifiers.SpiritLodge.Task,
      BuildingType.Stockpile => modifiers.Stockpile.Task,
      BuildingType.StonePit => modifiers.StonePit.Task,
      BuildingType.Tinkery => modifiers.Tinkery.Task,
      BuildingType.TradePost => modifiers.TradePost.Task,
      BuildingType.YellowMedicineFarm => modifiers.YellowMedicineFarm.Task,
      _ => throw new ArgumentException()
    };

    /// <summary>
    /// Returns the per-type balancing through the IBuildingBalancing interface, covering the same
    /// 23 types as SortIndex; any other value throws ArgumentException.
    /// </summary>
    public static IBuildingBalancing GetBalancing(this BuildingType type, BuildingsBalancing balancing)
    {
      return type switch
      {
        BuildingType.Beacon => balancing.Beacon,
        BuildingType.CopperFurnace => balancing.CopperFurnace,
        BuildingType.CopperOreMine => balancing.CopperOreMine,
        BuildingType.CropFarm => balancing.CropFarm,
        BuildingType.CropField => balancing.CropField,
        BuildingType.Excavation => balancing.Excavation,
        BuildingType.ExplorerPlatform => balancing.ExplorerPlatform,
        BuildingType.FloodBarrier => balancing.FloodBarrier,
        BuildingType.Granary => balancing.Granary,
        BuildingType.GreenMedicineFarm => balancing.GreenMedicineFarm,
        BuildingType.HuntersHall => balancing.HuntersHall,
        BuildingType.ShepherdsGateway => balancing.ShepherdsGateway,
        BuildingType.LumberCamp => balancing.LumberCamp,
        BuildingType.RedMedicineFarm => balancing.RedMedicineFarm,
        BuildingType.SpiritLodge => balancing.SpiritLodge,
        BuildingType.Stockpile => balancing.Stockpile,
        BuildingType.StonePit => balancing.StonePit,
        BuildingType.Tent => balancing.Tent,
        BuildingType.TheFire => balancing.TheFire,
        BuildingType.Tinkery => balancing.Tinkery,
        BuildingType.YellowMedicineFarm => balancing.YellowMedicineFarm,
        BuildingType.OutpostFire => balancing.OutpostFire,
        BuildingType.TradePost => balancing.TradePost,
        _ => throw new ArgumentException("Invalid type", nameof(type))
      };
    }

    /// <summary>
    /// Several types share one category: CopperFurnace and CopperOreMine map to Copper, CropFarm
    /// and CropField to CropFarming, and all three medicine farms to Medicine, so a lookup by
    /// category cannot tell those types apart.
    /// </summary>
    public static BuildingUpgradeCategory ToBuildingUpgradeCategory(this BuildingType type)
    {
      return type switch
      {
        BuildingType.Beacon => BuildingUpgradeCategory.Beacon,
        BuildingType.CopperFurnace => BuildingUpgradeCategory.Copper,
        BuildingType.CopperOreMine => BuildingUpgradeCategory.Copper,
        BuildingType.CropFarm => BuildingUpgradeCategory.CropFarming,
        BuildingType.CropField => BuildingUpgradeCategory.CropFarming,
        BuildingType.Excavation => BuildingUpgradeCategory.Excavation,
        BuildingType.ExplorerPlatform => BuildingUpgradeCategory.ExplorerPlatform,
        BuildingType.FloodBarrier => BuildingUpgradeCategory.FloodBarrier,
        BuildingType.Granary => BuildingUpgradeCategory.Granary,
        BuildingType.GreenMedicineFarm => BuildingUpgradeCategory.Medicine,
        BuildingType.HuntersHall => BuildingUpgradeCategory.HuntersHall,
        BuildingType.ShepherdsGateway => BuildingUpgradeCategory.ShepherdsGateway,
        BuildingType.LumberCamp => BuildingUpgradeCategory.LumberCamp,
        BuildingType.RedMedicineFarm => BuildingUpgradeCategory.Medicine,
        BuildingType.SpiritLodge => BuildingUpgradeCategory.SpiritLodge,
        BuildingType.Stockpile => BuildingUpgradeCategory.Stockpile,
        BuildingType.StonePit => BuildingUpgradeCategory.StonePit,
        BuildingType.Tent => BuildingUpgradeCategory.Tent,
        BuildingType.TheFire => BuildingUpgradeCategory.TheFire,
        BuildingType.Tinkery => BuildingUpgradeCategory.Tinkery,
        BuildingType.YellowMedicineFarm => BuildingUpgradeCategory.Medicine,
        BuildingType.OutpostFire => BuildingUpgradeCategory.OutpostFire,
        BuildingType.TradePost => BuildingUpgradeCategory.TradePost,
        _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
      };
    }

    /// <summary>
    /// Returns the runtime class for each type from the Buildings.Types namespace, covering all 23
    /// sort-indexed types; other values throw ArgumentOutOfRangeException.
    /// </summary>
    public static Type ToType(this BuildingType type) => type switch
    {
      BuildingType.Beacon => typeof(Beacon),
      BuildingType.CropFarm => typeof(CropFarm),
      BuildingType.CropField => typeof(CropField),
      BuildingType.ExplorerPlatform => typeof(ExplorerPlatform),
      BuildingType.FloodBarrier => typeof(FloodBarrier),
      BuildingType.Granary => typeof(Granary),
      BuildingType.GreenMedicineFarm => typeof(GreenMedicineFarm),
      BuildingType.HuntersHall => typeof(HuntersHall),
      BuildingType.ShepherdsGateway => typeof(ShepherdsGateway),
      BuildingType.LumberCamp => typeof(LumberCamp),
      BuildingType.RedMedicineFarm => typeof(RedMedicineFarm),
      BuildingType.SpiritLodge => typeof(SpiritLodge),
      BuildingType.Stockpile => typeof(Stockpile),
      BuildingType.StonePit => typeof(StonePit),
      BuildingType.Tent => typeof(Tent),
      BuildingType.TheFire => typeof(TheFire),
      BuildingType.Tinkery => typeof(Tinkery),
      BuildingType.YellowMedicineFarm => typeof(YellowMedicineFarm),
      BuildingType.OutpostFire => typeof(OutpostFire),
      BuildingType.TradePost => typeof(TradePost),
      BuildingType.CopperOreMine => typeof(CopperOreMine),
      BuildingType.CopperFurnace => typeof(CopperFurnace),
      BuildingType.Excavation => typeof(Excavation),
      _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };

    /// <summary>
    /// Each of the 23 sort-indexed types has its own ambience event; a new type needs an arm here
    /// or playing its ambience throws.
    /// </summary>
    public static FabricEventName ToFabricAmbienceEventName(this BuildingType type) => type switch
    {
      BuildingType.Beacon => FabricEventName.SFX_Buildings_Ambience_Beacon,
      BuildingType.CropFarm => FabricEventName.SFX_Buildings_Ambience_CropFarm,
      BuildingType.CropField => FabricEventName.SFX_Buildings_Ambience_CropField,
      BuildingType.ExplorerPlatform => FabricEventName.SFX_Buildings_Ambience_ExplorerPlatform,
      BuildingType.Granary => FabricEventName.SFX_Buildings_Ambience_Granary,
      BuildingType.GreenMedicineFarm => FabricEventName.SFX_Buildings_Ambience_GreenMedicineFarm,
      BuildingType.HuntersHall => FabricEventName.SFX_Buildings_Ambience_HuntersHall,
      BuildingType.ShepherdsGateway => FabricEventName.SFX_Buildings_Ambience_ShepherdsGateway,
      BuildingType.LumberCamp => FabricEventName.SFX_Buildings_Ambience_LumberCamp,
      BuildingType.RedMedicineFarm => FabricEventName.SFX_Buildings_Ambience_RedMedicineFarm,
      BuildingType.SpiritLodge => FabricEventName.SFX_Buildings_Ambience_SpiritLodge,
      BuildingType.Stockpile => FabricEventName.SFX_Buildings_Ambience_Stockpile,
      BuildingType.StonePit => FabricEventName.SFX_Buildings_Ambience_StonePit,
      BuildingType.Tent => FabricEventName.SFX_Buildings_Ambience_Tent,
      BuildingType.TheFire => FabricEventName.SFX_Buildings_Ambience_TheFire,
      BuildingType.Tinkery => FabricEventName.SFX_Buildings_Ambience_Tinkery,
      BuildingType.YellowMedicineFarm => FabricEventName.SFX_Buildings_Ambience_YellowMedicineFarm,
      BuildingType.OutpostFire => FabricEventName.SFX_Buildings_Ambience_OutpostFire,
      BuildingType.TradePost => FabricEventName.SFX_Buildings_Ambience_TradePost,
      BuildingType.CopperOreMine => FabricEventName.SFX_Buildings_Ambience_CopperOreMine,
      BuildingType.CopperFurnace => FabricEventName.SFX_Buildings_Ambience_CopperFurnace,
      BuildingType.Excavation => FabricEventName.SFX_Buildings_Ambience_Excavation,
      BuildingType.FloodBarrier => FabricEventName.SFX_Buildings_Ambience_FloodBarrier,
      _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };

    /// <summary>
    /// Select counterpart of ToFabricAmbienceEventName, with the same 23 types and the same
    /// throwing default.
    /// </summary>
    public static FabricEventName ToFabricSelectEventName(this BuildingType type) => type switch
    {
      BuildingType.Beacon => FabricEventName.UI_Buildings_Select_Beacon,
      BuildingType.CropFarm => FabricEventName.UI_Buildings_Select_CropFarm,
      BuildingType.CropField => FabricEventName.UI_Buildings_Select_CropField,
      BuildingType.ExplorerPlatform => FabricEventName.UI_Buildings_Select_ExplorerPlatform,
      BuildingType.Granary => FabricEventName.UI_Buildings_Select_Granary,
      BuildingType.GreenMedicineFarm => FabricEventName.UI_Buildings_Select_GreenMedicineFarm,
      BuildingType.HuntersHall => FabricEventName.UI_Buildings_Select_HuntersHall,
      BuildingType.ShepherdsGateway => FabricEventName.UI_Buildings_Select_ShepherdsGateway,
      BuildingType.LumberCamp => FabricEventName.UI_Buildings_Select_LumberCamp,
      BuildingType.RedMedicineFarm => FabricEventName.UI_Buildings_Select_RedMedicineFarm,
      BuildingType.SpiritLodge => FabricEventName.UI_Buildings_Select_SpiritLodge,
      BuildingType.Stockpile => FabricEventName.UI_Buildings_Select_Stockpile,
      BuildingType.StonePit => FabricEventName.UI_Buildings_Select_StonePit,
      BuildingType.Tent => FabricEventName.UI_Buildings_Select_Tent,
      BuildingType.TheFire => FabricEventName.UI_Buildings_Select_TheFire,
      BuildingType.Tinkery => FabricEventName.UI_Buildings_Select_Tinkery,
      BuildingType.YellowMedicineFarm => FabricEventName.UI_Buildings_Select_YellowMedicineFarm,
      BuildingType.OutpostFire => FabricEventName.UI_Buildings_Select_OutpostFire,
      BuildingType.TradePost => FabricEventName.UI_Buildings_Select_TradePost,
      BuildingType.CopperOreMine => FabricEventName.UI_Buildings_Select_CopperOreMine,
      BuildingType.CopperFurnace => FabricEventName.UI_Buildings_Select_CopperFurnace,
      BuildingType.Excavation => FabricEventName.UI_Buildings_Select_Excavation,
      BuildingType.FloodBarrier => FabricEventName.UI_Buildings_Select_FloodBarrier,
      _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };

    /// <summary>
    /// Returns true for exactly the seven types that have a special terrain or neighbour rule in
    /// the second CanBePlacedAt overload: CropField, the three medicine farms, StonePit,
    /// CopperOreMine and Excavation. Types with only the plain-or-forest default return false.
    /// </summary>
    public static bool AlwaysHighlightBuildingCanBePlacePositions(this BuildingType type)
    {
      return type switch
      {
        BuildingType.CropField => true,
        BuildingType.GreenMedicineFarm => true,
        BuildingType.RedMedicineFarm => true,
        BuildingType.StonePit => true,
        BuildingType.YellowMedicineFarm => true,
        BuildingType.CopperOreMine => true,
        BuildingType.Excavation => true,
        _ => false
      };
    }
  }
}
