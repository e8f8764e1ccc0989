/*
 * Builds the Tribe-table localization key from the enum value's name; for example, a value named X
 * gives ritual.unavailable.X.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Rituals
{
    public static class RitualUnavailabilityReasonExtensions
    {
        public static LocaKey ToLocaKey(this RitualUnavailabilityReason unavailabilityReason)
        {
            return new LocaKey(TableReferenceId.Tribe, $"ritual.unavailable.{unavailabilityReason}");
        }
    }
}
