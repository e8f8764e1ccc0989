/*
 * Sorts a faction opinion value into one of five categories, and gives each category a text colour
 * and a localization key built from its enum name.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public static class FactionOpinionCategoryExtensions
    {
        public static FactionOpinionCategory ToFactionOpinionCategory(this int value)
        {
            // The bands are 30..50 Zealot, 10..29 Member, -9..9 Neutral, -29..-10 Skeptic and
            // -50..-30 Enemy. For example, 10 is Member and -10 is Skeptic. Values outside -50..50
            // throw, which the clamping in GetOpinion prevents.
            return value switch
            {
                >= 30 and <= 50 => FactionOpinionCategory.Zealot,
                >= 10 and < 30 => FactionOpinionCategory.Member,
                > -10 and < 10 => FactionOpinionCategory.Neutral,
                > -30 and <= -10 => FactionOpinionCategory.Skeptic,
                >= -50 and <= -30 => FactionOpinionCategory.Enemy,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        public static string Colorize(this FactionOpinionCategory category, string value)
        {
            // Enemy and Zealot use the strong red and green, Skeptic and Member use the darker
            // shades, and Neutral text is returned unchanged.
            return category switch
            {
                FactionOpinionCategory.Enemy => value.ToRed(),
                FactionOpinionCategory.Skeptic => value.ToDarkRed(),
                FactionOpinionCategory.Neutral => value,
                FactionOpinionCategory.Member => value.ToDarkGreen(),
                FactionOpinionCategory.Zealot => value.ToGreen(),
                _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
            };
        }

        public static LocaKey ToNameLocaKey(this FactionOpinionCategory category)
        {
            // The key embeds the enum member name, so renaming a category changes its localization
            // key.
            return new LocaKey(TableReferenceId.Tribe, $"opinions.FactionOpinionCategories.{category}");
        }
    }
}
