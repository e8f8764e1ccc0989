/*
 * Maps each monument district type to the resource it stands for, its name localization key,
 * whether it holds constructs, and the sound event played when one of its constructs is built. The
 * Relic type has a resource and a name but no constructs, so the sound mapping throws for it.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public static class MonumentDistrictTypeExtensions
    {
        public static ResourceType ToResourceType(this MonumentDistrictType monumentDistrictType) =>
            monumentDistrictType switch
            {
                MonumentDistrictType.Wood => ResourceType.Wood,
                MonumentDistrictType.Stone => ResourceType.Stone,
                MonumentDistrictType.Food => ResourceType.Food,
                MonumentDistrictType.Copper => ResourceType.Copper,
                MonumentDistrictType.Relic => ResourceType.Relic,
                _ => throw new ArgumentOutOfRangeException(nameof(monumentDistrictType), monumentDistrictType, null)
            };

        /// <summary>
        /// The enum name is inserted as it is, so Wood yields the key monument.district.Wood.name
        /// in the Tribe table.
        /// </summary>
        public static LocaKey ToNameLocaKey(this MonumentDistrictType monumentDistrictType) =>
            new LocaKey(TableReferenceId.Tribe, $"monument.district.{monumentDistrictType}.name");
        /// <summary>
        /// Returns true for every type.
        /// </summary>
        public static bool HasLoca(this MonumentDistrictType monumentDistrictType) => true;
        /// <summary>
        /// Only Relic reports false; any other value, including one not listed elsewhere, reports
        /// true.
        /// </summary>
        public static bool HasConstructs(this MonumentDistrictType monumentDistrictType) =>
            monumentDistrictType != MonumentDistrictType.Relic;
        
        /// <summary>
        /// Only the four construct-holding types are mapped; Relic, for which HasConstructs returns
        /// false, throws ArgumentOutOfRangeException.
        /// </summary>
        public static FabricEventName ToFabricConstructEventName(this MonumentDistrictType monumentDistrictType) =>
            monumentDistrictType switch
            {
                MonumentDistrictType.Wood => FabricEventName.SFX_Monument_WoodConstructBuilt,
                MonumentDistrictType.Stone => FabricEventName.SFX_Monument_StoneConstructBuilt,
                MonumentDistrictType.Food => FabricEventName.SFX_Monument_FoodConstructBuilt,
                MonumentDistrictType.Copper => FabricEventName.SFX_Monument_CopperConstructBuilt,
                _ => throw new ArgumentOutOfRangeException(nameof(monumentDistrictType), monumentDistrictType, null)
            };
    }
}
