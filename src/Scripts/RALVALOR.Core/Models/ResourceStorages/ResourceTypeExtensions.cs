/*
 * Converts each ResourceType value into its game rules, display text and visuals. Each method is
 * an independent switch or string build on the enum, and only the Space separator is shared. Some
 * switches throw for unlisted types while others fall back to a default, so a new enum member
 * needs checking in each. Several tables must stay in step: the walk-animation groups match the
 * shoulder and front equipment switches, and the types that have an emoticon are exactly those
 * that CanBeInResourceAccount accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public static class ResourceTypeExtensions
    {
        /// <summary>
        /// Four spaces used as the gap between resources in joined strings and in the
        /// trailing-space helper.
        /// </summary>
        public const string Space = "    ";

        /// <summary>
        /// Every listed type needs 1 except Crop, which needs 4, and Stone, LogOfWood and Meat,
        /// which need 10. A type without a case throws instead of getting a default.
        /// </summary>
        public static int GetRequiredCapacity(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return 1;
                case ResourceType.Stone:
                    return 10;
                case ResourceType.Food:
                    return 1;
                case ResourceType.LogOfWood:
                    return 10;
                case ResourceType.Crop:
                    return 4;
                case ResourceType.Meat:
                    return 10;
                case ResourceType.Influence:
                    return 1;
                case ResourceType.GreenMedicine:
                    return 1;
                case ResourceType.YellowMedicine:
                    return 1;
                case ResourceType.RedMedicine:
                    return 1;
                case ResourceType.Toad:
                    return 1;
                case ResourceType.Mushroom:
                    return 1;
                case ResourceType.Poppy:
                    return 1;
                case ResourceType.ResearchPoints:
                    return 1;
                case ResourceType.RedSpiritualPoints:
                    return 1;
                case ResourceType.YellowSpiritualPoints:
                    return 1;
                case ResourceType.GreenSpiritualPoints:
                    return 1;
                case ResourceType.CopperOre:
                    return 1;
                case ResourceType.Copper:
                    return 1;
                case ResourceType.Relic:
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, "Capacity is not defined");
            }
        }

        /// <summary>
        /// Eight types are marked true. Every other value, including any new enum member, falls
        /// through to false instead of throwing.
        /// </summary>
        public static bool IsIncludedInTradeRoutes(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return true;
                case ResourceType.Stone:
                    return true;
                case ResourceType.Food:
                    return true;
                case ResourceType.GreenMedicine:
                    return true;
                case ResourceType.YellowMedicine:
                    return true;
                case ResourceType.CopperOre:
                    return true;
                case ResourceType.Copper:
                    return true;
                case ResourceType.Relic:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only Influence and ResearchPoints are true, and any other value is false. Both types are
        /// also accepted by CanBeInResourceAccount.
        /// </summary>
        public static bool IsQuadrantIndependent(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Influence:
                    return true;
                case ResourceType.ResearchPoints:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every known type is listed explicitly, true or false. Only an unlisted value throws, so
        /// a new enum member makes this fail until it gets a case. The true set matches the types
        /// that ToEmoticon can draw.
        /// </summary>
        public static bool CanBeInResourceAccount(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return true;
                case ResourceType.Stone:
                    return true;
                case ResourceType.Food:
                    return true;
                case ResourceType.Influence:
                    return true;
                case ResourceType.GreenMedicine:
                    return true;
                case ResourceType.YellowMedicine:
                    return true;
                case ResourceType.RedMedicine:
                    return true;
                case ResourceType.ResearchPoints:
                    return true;
                case ResourceType.CopperOre:
                    return true;
                case ResourceType.Copper:
                    return true;
                case ResourceType.Relic:
                    return true;
                case ResourceType.LogOfWood:
                    return false;
                case ResourceType.Crop:
                    return false;
                case ResourceType.Meat:
                    return false;
                case ResourceType.Toad:
                    return false;
                case ResourceType.Mushroom:
                    return false;
                case ResourceType.Poppy:
                    return false;
                case ResourceType.RedSpiritualPoints:
                    return false;
                case ResourceType.YellowSpiritualPoints:
                    return false;
                case ResourceType.GreenSpiritualPoints:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null);
            }
        }

        /// <summary>
        /// The key is built from the enum member's name, for example Wood gives
        /// resourceTypes.Wood.name. Renaming a member therefore changes its key, and the table
        /// entries must be renamed too.
        /// </summary>
        public static LocaKey ToNameLocaKey(this ResourceType resourceType)
        {
            return new LocaKey(TableReferenceId.World, $"resourceTypes.{resourceType}.name");
        }

        /// <summary>
        /// Follows the same naming pattern as the name key, ending in description.
        /// </summary>
        public static LocaKey ToDescriptionLocaKey(this ResourceType resourceType)
        {
            return new LocaKey(TableReferenceId.World, $"resourceTypes.{resourceType}.description");
        }

        /// <summary>
        /// Gives the sprite text, one space, then the amount formatted with the current culture.
        /// With the default format "0", an amount of 12.6 shows as 13.
        /// </summary>
        public static string Localize(this ResourceType resourceType, float amount, string format = "0")
        {
            return $"{ToEmoticon(resourceType)} {amount.ToString(format)}";
        }
        
        /// <summary>
        /// Uses the same layout as Localize, but the number text comes from
        /// NumberExtensions.Colorize with the same format.
        /// </summary>
        public static string LocalizeColorized(this ResourceType resourceType, float amount, string format = "0")
        {
            return $"{ToEmoticon(resourceType)} {NumberExtensions.Colorize(amount, format)}";
        }
        
        /// <summary>
        /// Returns only the sprite text, or an empty string if that text is null.
        /// </summary>
        public static string Localize(this ResourceType resourceType)
        {
            return ToEmoticon(resourceType) ?? "";
        }

        /// <summary>
        /// Joins the pairs with the four-space gap and no colouring. For example, Wood 3 and Stone
        /// 5 become the Wood sprite and 3, four spaces, then the Stone sprite and 5.
        /// </summary>
        public static string Localize(this IEnumerable<Tuple<ResourceType, int>> resources)
        {
            return string.Join(Space, resources.Select(tuple => tuple.Item1.Localize(tuple.Item2)));
        }

        /// <summary>
        /// Unlike the tuple overload, this one colourizes each amount, and the parts follow the
        /// dictionary's own enumeration order.
        /// </summary>
        public static string Localize(this IDictionary<ResourceType, int> resource)
        {
            return string.Join(Space, resource.Select(tuple => tuple.Key.LocalizeColorized(tuple.Value)));
        }

        /// <summary>
        /// Adds the same four-space gap after a single localized resource, so it lines up with the
        /// joined lists.
        /// </summary>
        public static string AppendLocalizedResourceTrailingSpace(this string localizedResource)
        {
            return $"{localizedResource}{Space}";
        }

        /// <summary>
        /// Only six resource types are tied to a tile type, and any other type throws.
        /// </summary>
        public static TileType ToTileType(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Stone:
                    return TileType.Rock;
                case ResourceType.Toad:
                    return TileType.ToadPond;
                case ResourceType.Mushroom:
                    return TileType.MushroomSwamp;
                case ResourceType.Poppy:
                    return TileType.PoppyField;
                case ResourceType.CopperOre:
                    return TileType.CopperOre;
                case ResourceType.Relic:
                    return TileType.Ruin;
                default:
                    throw new ArgumentOutOfRangeException($"{resourceType} does not have a corresponding tile type");
            }
        }

        /// <summary>
        /// Wood and LogOfWood use the large shoulder walk, and Crop and Meat the small one. The
        /// point types use the plain Walk, and every other listed type uses the front walk. These
        /// groups match GetShoulderEquipment and GetFrontEquipment, so change them together. An
        /// unlisted type throws.
        /// </summary>
        public static AgentAnimation GetWalkAnimation(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return AgentAnimation.WalkWithLargeShoulderEquipment;
                case ResourceType.LogOfWood:
                    return AgentAnimation.WalkWithLargeShoulderEquipment;
                case ResourceType.Crop:
                    return AgentAnimation.WalkWithSmallShoulderEquipment;
                case ResourceType.Meat:
                    return AgentAnimation.WalkWithSmallShoulderEquipment;
                case ResourceType.Stone:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Food:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.GreenMedicine:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.YellowMedicine:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.RedMedicine:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Toad:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Mushroom:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Poppy:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Influence:
                    return AgentAnimation.Walk;
                case ResourceType.ResearchPoints:
                    return AgentAnimation.Walk;
                case ResourceType.RedSpiritualPoints:
                    return AgentAnimation.Walk;
                case ResourceType.YellowSpiritualPoints:
                    return AgentAnimation.Walk;
                case ResourceType.GreenSpiritualPoints:
                    return AgentAnimation.Walk;
                case ResourceType.CopperOre:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Copper:
                    return AgentAnimation.WalkWithFrontEquipment;
                case ResourceType.Relic:
                    return AgentAnimation.WalkWithFrontEquipment;
                default:
                    throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null);
            }
        }

        /// <summary>
        /// The four types here are exactly those with a shoulder walk animation. Every other type
        /// returns None, so front-carried types get no shoulder item.
        /// </summary>
        public static ShoulderEquipment GetShoulderEquipment(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return ShoulderEquipment.Wood;
                case ResourceType.LogOfWood:
                    return ShoulderEquipment.LogOfWood;
                case ResourceType.Crop:
                    return ShoulderEquipment.Crop;
                case ResourceType.Meat:
                    return ShoulderEquipment.Meat;
                default:
                    return ShoulderEquipment.None;
            }
        }

        /// <summary>
        /// The eleven types here are exactly those that GetWalkAnimation gives the front walk.
        /// Every other type returns None instead of throwing.
        /// </summary>
        public static FrontEquipment GetFrontEquipment(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Stone:
                    return FrontEquipment.Stone;
                case ResourceType.Food:
                    return FrontEquipment.Food;
                case ResourceType.GreenMedicine:
                    return FrontEquipment.GreenMedicine;
                case ResourceType.YellowMedicine:
                    return FrontEquipment.YellowMedicine;
                case ResourceType.RedMedicine:
                    return FrontEquipment.RedMedicine;
                case ResourceType.Toad:
                    return FrontEquipment.Toads;
                case ResourceType.Mushroom:
                    return FrontEquipment.Mushrooms;
                case ResourceType.Poppy:
                    return FrontEquipment.Poppies;
                case ResourceType.CopperOre:
                    return FrontEquipment.CopperOre;
                case ResourceType.Copper:
                    return FrontEquipment.Copper;
                case ResourceType.Relic:
                    return FrontEquipment.Relic;
                default:
                    return FrontEquipment.None;
            }
        }

        /// <summary>
        /// Types without a case get a visible placeholder string instead of an exception, so a
        /// missing icon shows up in the UI rather than crashing it.
        /// </summary>
        private static string ToEmoticon(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    return Emoticon.ResourcesWood.ToSprite();
                case ResourceType.Stone:
                    return Emoticon.ResourcesStone.ToSprite();
                case ResourceType.Food:
                    return Emoticon.ResourcesFood.ToSprite();
                case ResourceType.GreenMedicine:
                    return Emoticon.ResourcesGreenMedicine.ToSprite();
                case ResourceType.YellowMedicine:
                    return Emoticon.ResourcesYellowMedicine.ToSprite();
                case ResourceType.RedMedicine:
                    return Emoticon.ResourcesRedMedicine.ToSprite();
                case ResourceType.Influence:
                    return Emoticon.ResourcesInfluence.ToSprite();
                case ResourceType.ResearchPoints:
                    return Emoticon.ResourcesResearchPoints.ToSprite();
                case ResourceType.CopperOre:
                    return Emoticon.ResourcesCopperOre.ToSprite();
                case ResourceType.Copper:
                    return Emoticon.ResourcesCopper.ToSprite();
                case ResourceType.Relic:
                    return Emoticon.ResourcesRelic.ToSprite();
            }

            return "[NO EMOTICON]";
        }

        /// <summary>
        /// The class name is built from the enum member's name, so renaming a member changes the
        /// icon class it points to.
        /// </summary>
        public static string ToIconClass(this ResourceType resourceType) => $"icon--resource-{resourceType.ToKebabCase(true)}";
    }
}
