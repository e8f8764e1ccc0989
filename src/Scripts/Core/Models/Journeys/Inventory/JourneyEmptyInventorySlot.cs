/*
 * Null-object slot shared through one static instance. It reports no amount and no capacity, so
 * inventory adding loops skip it. Any attempt to change its amount or convert it to a DTO throws
 * InvalidOperationException.
 */
using System;

namespace RALVALOR.Core.Models.Journeys.Inventory {
    public class JourneyEmptyInventorySlot : IJourneyInventorySlot {
        public static JourneyEmptyInventorySlot Instance { get; } = new JourneyEmptyInventorySlot();

        public IJourneyInventorySlotIdentifier Identifier => JourneyEmptyInventorySlotIdentifier.Instance;
        public bool DisplayAmount => false;
        public int Amount => 0;
        public int AmountPerSlot => 0;
        public bool HasAnyCapacityLeft => false;

        public void Decrement(int amount) {
            throw new InvalidOperationException();
        }

        public void Increment(int amount) {
            throw new InvalidOperationException();
        }

        public IJourneyInventorySlotDto ToDto() {
            throw new InvalidOperationException("should never be converted into a dto");
        }
    }
}
