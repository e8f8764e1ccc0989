/*
 * Translates each disaster special shown on the timeline into the data the timeline needs to
 * display it. The name and description localization keys come from the DisasterType of the same
 * name, and two further mappings give the number of small and large graphics. All four switches
 * cover the same five specials and throw ArgumentOutOfRangeException for any other value, so a new
 * special has to be added to each of them.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Disasters;

namespace RALVALOR.Core.Models.Timeline
{
    public static class TimelineDayEntrySpecialExtensions
    {
        /// <summary>
        /// Delegates to the matching DisasterType, so the timeline and the disaster views share one
        /// name key.
        /// </summary>
        public static LocaKey ToNameLocaKey(this TimelineDayEntrySpecial special)
        {
            return special switch
            {
                TimelineDayEntrySpecial.EclipseDisaster => DisasterType.Eclipse.ToNameLocaKey(),
                TimelineDayEntrySpecial.FloodDisaster => DisasterType.Flood.ToNameLocaKey(),
                TimelineDayEntrySpecial.LocustDisaster => DisasterType.Locust.ToNameLocaKey(),
                TimelineDayEntrySpecial.CataclysmDisaster => DisasterType.Cataclysm.ToNameLocaKey(),
                TimelineDayEntrySpecial.PlagueDisaster => DisasterType.Plague.ToNameLocaKey(),
                _ => throw new ArgumentOutOfRangeException(nameof(special), special, null)
            };
        }

        /// <summary>
        /// Same mapping as ToNameLocaKey, but returns the description key.
        /// </summary>
        public static LocaKey ToDescriptionLocaKey(this TimelineDayEntrySpecial special)
        {
            return special switch
            {
                TimelineDayEntrySpecial.EclipseDisaster => DisasterType.Eclipse.ToDescriptionLocaKey(),
                TimelineDayEntrySpecial.FloodDisaster => DisasterType.Flood.ToDescriptionLocaKey(),
                TimelineDayEntrySpecial.LocustDisaster => DisasterType.Locust.ToDescriptionLocaKey(),
                TimelineDayEntrySpecial.CataclysmDisaster => DisasterType.Cataclysm.ToDescriptionLocaKey(),
                TimelineDayEntrySpecial.PlagueDisaster => DisasterType.Plague.ToDescriptionLocaKey(),
                _ => throw new ArgumentOutOfRangeException(nameof(special), special, null)
            };
        }

        /// <summary>
        /// Each listed special uses 5 small graphics; the switch still rejects unknown values.
        /// </summary>
        public static int GetNumberOfSmallGraphics(this TimelineDayEntrySpecial special)
        {
            return special switch
            {
                TimelineDayEntrySpecial.EclipseDisaster => 5,
                TimelineDayEntrySpecial.FloodDisaster => 5,
                TimelineDayEntrySpecial.LocustDisaster => 5,
                TimelineDayEntrySpecial.CataclysmDisaster => 5,
                TimelineDayEntrySpecial.PlagueDisaster => 5,
                _ => throw new ArgumentOutOfRangeException(nameof(special), special, null)
            };
        }
        
        /// <summary>
        /// Each listed special uses 6 large graphics, one more than the small count.
        /// </summary>
        public static int GetNumberOfLargeGraphics(this TimelineDayEntrySpecial special)
        {
            return special switch
            {
                TimelineDayEntrySpecial.EclipseDisaster => 6,
                TimelineDayEntrySpecial.FloodDisaster => 6,
                TimelineDayEntrySpecial.LocustDisaster => 6,
                TimelineDayEntrySpecial.CataclysmDisaster => 6,
                TimelineDayEntrySpecial.PlagueDisaster => 6,
                _ => throw new ArgumentOutOfRangeException(nameof(special), special, null)
            };
        }
    }
}
