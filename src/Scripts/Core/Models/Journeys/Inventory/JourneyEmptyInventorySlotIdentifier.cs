/*
 * Singleton identifier for the empty slot. It has no Equals override here, so it matches only
 * itself, and it supplies an empty description.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Journeys.Inventory {
    public class JourneyEmptyInventorySlotIdentifier : IJourneyInventorySlotIdentifier {
        public static JourneyEmptyInventorySlotIdentifier Instance { get; } = new JourneyEmptyInventorySlotIdentifier();

        public string IconClass => "empty";
        public string Description => string.Empty;
    }
}
