/*
 * Maps a JourneyItem value to its matching perk type, an icon CSS class and a name localization
 * key, all as extension methods so callers can write item.ToIconClass() and similar.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys
{
    public static class JourneyItemExtensions
    {
        public static PerkType? GetCorrespondingPerkType(this JourneyItem journeyItem)
        {
            // Any item without an arm here yields null, so callers must handle items that grant no
            // perk.
            return journeyItem switch
            {
                JourneyItem.SledgeHammers => PerkType.Journey_SledgeHammers,
                JourneyItem.BoarSkull => PerkType.Journey_BoarSkull,
                JourneyItem.PetrifiedFire => PerkType.Journey_PetrifiedFire,
                JourneyItem.RelaxingHerbs => PerkType.Journey_RelaxingHerbs,
                JourneyItem.RegalCloak => PerkType.Journey_RegalCloak,
                JourneyItem.TheSkyDisk => PerkType.Journey_TheSkyDisk,
                _ => (PerkType?)null
            };
        }

        public static string ToIconClass(this JourneyItem item)
        {
            return "icon--journey-item-" + item.ToKebabCase(true);
        }

        public static LocaKey ToNameLocaKey(this JourneyItem item)
        {
            // Interpolation uses the enum member name, so BoarSkull gives
            // journeyItems.BoarSkull.name.
            return new(TableReferenceId.Journey, $"journeyItems.{item}.name");
        }
    }
}
