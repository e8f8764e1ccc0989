/*
 * Maps each decoration type to the category the graphics profile uses to hide decorations.
 * Mushrooms, reeds and bushes map to vegetation, rocks to stone, and ruins to man-made.
 * HandleDecorationVisibility calls this for every decoration, so a type with no case here throws
 * ArgumentOutOfRangeException during visibility updates.
 */
using System;

namespace RALVALOR.Core.Models.TileDecorations
{
    public static class DecorationTypeExtensions
    {
        /// <summary>
        /// Every enum value needs an explicit case. The default branch throws instead of choosing a
        /// category, so an unmapped type can never be hidden or shown by mistake.
        /// </summary>
        public static DecorationCategory ToDecorationCategory(this DecorationType decorationType)
        {
            // The numbered variants of one family, such as Bush01 to Bush12, always share a
            // category, so hiding a category affects the whole family together.
            return decorationType switch
            {
                DecorationType.Mushrooms01 => DecorationCategory.Vegetation,
                DecorationType.Mushrooms02 => DecorationCategory.Vegetation,
                DecorationType.Mushrooms03 => DecorationCategory.Vegetation,
                DecorationType.Mushrooms04 => DecorationCategory.Vegetation,
                DecorationType.Mushrooms05 => DecorationCategory.Vegetation,
                DecorationType.Mushrooms06 => DecorationCategory.Vegetation,
                DecorationType.Rock01 => DecorationCategory.Stone,
                DecorationType.Rock02 => DecorationCategory.Stone,
                DecorationType.Rock03 => DecorationCategory.Stone,
                DecorationType.Rock04 => DecorationCategory.Stone,
                DecorationType.Rock05 => DecorationCategory.Stone,
                DecorationType.Rock06 => DecorationCategory.Stone,
                DecorationType.Reeds01 => DecorationCategory.Vegetation,
                DecorationType.Reeds02 => DecorationCategory.Vegetation,
                DecorationType.Reeds03 => DecorationCategory.Vegetation,
                DecorationType.Reeds04 => DecorationCategory.Vegetation,
                DecorationType.Reeds05 => DecorationCategory.Vegetation,
                DecorationType.Reeds06 => DecorationCategory.Vegetation,
                DecorationType.Bush01 => DecorationCategory.Vegetation,
                DecorationType.Bush02 => DecorationCategory.Vegetation,
                DecorationType.Bush03 => DecorationCategory.Vegetation,
                DecorationType.Bush04 => DecorationCategory.Vegetation,
                DecorationType.Bush05 => DecorationCategory.Vegetation,
                DecorationType.Bush06 => DecorationCategory.Vegetation,
                DecorationType.Bush07 => DecorationCategory.Vegetation,
                DecorationType.Bush08 => DecorationCategory.Vegetation,
                DecorationType.Bush09 => DecorationCategory.Vegetation,
                DecorationType.Bush10 => DecorationCategory.Vegetation,
                DecorationType.Bush11 => DecorationCategory.Vegetation,
                DecorationType.Bush12 => DecorationCategory.Vegetation,
                DecorationType.Ruins01 => DecorationCategory.ManMade,
                DecorationType.Ruins02 => DecorationCategory.ManMade,
                DecorationType.Ruins03 => DecorationCategory.ManMade,
                DecorationType.Ruins04 => DecorationCategory.ManMade,
                DecorationType.Ruins05 => DecorationCategory.ManMade,
                _ => throw new ArgumentOutOfRangeException(nameof(decorationType), decorationType, null)
            };
        }
    }
}
