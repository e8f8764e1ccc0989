/*
 * Extension methods that map a journey status to its localization keys and to its audio
 * notification event. The four key builders share one naming scheme built from the enum member
 * name.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Journeys {
    public static class JourneyStatusExtensions {
        /// <summary>
        /// Only Ongoing reports no localized text; a status not listed here throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static bool HasLoca(this JourneyStatus status) {
            return status switch {
                JourneyStatus.Loadout => true,
                JourneyStatus.Started => true,
                JourneyStatus.Ongoing => false,
                JourneyStatus.FinishedReachedHome => true,
                JourneyStatus.FinishedAllDied => true,
                _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
            };
        }

        public static LocaKey ToTitleLocaKey(this JourneyStatus status) {
            // The key uses the member name, so Started gives journeyStatus.Started.title, and
            // renaming a member changes all four of its keys.
            return new LocaKey(TableReferenceId.Journey, $"journeyStatus.{status}.title");
        }

        public static LocaKey ToDescriptionLocaKey(this JourneyStatus status) {
            return new LocaKey(TableReferenceId.Journey, $"journeyStatus.{status}.description");
        }

        public static LocaKey ToChapterLocaKey(this JourneyStatus status) {
            return new LocaKey(TableReferenceId.Journey, $"journeyStatus.{status}.chapter");
        }

        public static LocaKey ToActionLocaKey(this JourneyStatus status) {
            return new LocaKey(TableReferenceId.Journey, $"journeyStatus.{status}.action");
        }

        /// <summary>
        /// Returns a nullable result: statuses other than the three listed have no notification
        /// event and return null.
        /// </summary>
        public static FabricEventName? ToFabricEventName(this JourneyStatus status) {
            return status switch {
                JourneyStatus.Started => FabricEventName.UI_Notifications_Journeys_Started,
                JourneyStatus.FinishedReachedHome => FabricEventName.UI_Notifications_Journeys_FinishedReachedHome,
                JourneyStatus.FinishedAllDied => FabricEventName.UI_Notifications_Journeys_FinishedAllDied,
                _ => null
            };
        }
    }
}
