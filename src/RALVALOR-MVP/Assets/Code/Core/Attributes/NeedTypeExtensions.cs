/*
 * Maps need types to localization keys, sprite-prefixed change strings and low-need perk types.
 * The four keys differ only in their suffix, and types without an emoticon or perk mapping throw.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using RALVALOR.Core.Localization;
    using RALVALOR.Core.Util;

    public static class NeedTypeExtensions
    {
        public static LocaKey ToShortLocaKey(this NeedType needType)
        {
            // The key embeds the enum name. For example, Food gives "needs.Food.short" in the
            // Tribe table.
            return new LocaKey(TableReferenceId.Tribe, $"needs.{needType}.short");
        }

        public static LocaKey ToNameLocaKey(this NeedType needType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"needs.{needType}.name");
        }
        
        public static LocaKey ToDescriptionLocaKey(this NeedType needType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"needs.{needType}.description");
        }
        
        public static LocaKey ToLoreLocaKey(this NeedType needType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"needs.{needType}.lore");
        }

        /// <summary>
        /// Joins the need's sprite and the colorized amount with a space. For example, Food with -1
        /// gives the food sprite, a space, then -1 colorized by ColorizeNeedChange.
        /// </summary>
        public static string LocalizeChange(this NeedType needType, int amount)
        {
            return needType.ToEmoticon() + " " + amount.ColorizeNeedChange();
        }
        
        /// <summary>
        /// Only the four listed needs have sprites. Any other value throws, so LocalizeChange
        /// throws for it too.
        /// </summary>
        private static string ToEmoticon(this NeedType needType)
        {
            return needType switch
            {
                NeedType.Sleep => Emoticon.NeedSleep.ToSprite(),
                NeedType.Food => Emoticon.NeedFood.ToSprite(),
                NeedType.Social => Emoticon.NeedSocial.ToSprite(),
                NeedType.Spiritual => Emoticon.NeedSpiritual.ToSprite(),
                _ => throw new ArgumentOutOfRangeException(nameof(needType), needType, "no emoticon defined")
            };
        }
        
        /// <summary>
        /// Each need maps to the perk type used for a low value of that need. Unmapped types throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Models.Perks.Definitions.PerkType ToLowNeedPerk(this NeedType needType)
        {
            return needType switch
            {
                NeedType.Sleep => Models.Perks.Definitions.PerkType.LowSleep,
                NeedType.Food => Models.Perks.Definitions.PerkType.LowFood,
                NeedType.Social => Models.Perks.Definitions.PerkType.LowSocial,
                NeedType.Spiritual => Models.Perks.Definitions.PerkType.LowSpiritualWeird,
                _ => throw new ArgumentOutOfRangeException(nameof(needType), needType, "no low need perk defined")
            };
        }
    }
}
