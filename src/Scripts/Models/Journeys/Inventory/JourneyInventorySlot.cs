/*
 * Base for inventory slots that keep their own count. Increment and Decrement clamp it between
 * zero and a Capacity each subclass defines.
 */
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public abstract class JourneyInventorySlot : IJourneyInventorySlot {

        /// <summary>
        /// The starting amount is stored as given, without clamping.
        /// </summary>
        protected JourneyInventorySlot(int amount) {
            Amount = amount;
        }


        public abstract IJourneyInventorySlotIdentifier Identifier { get; }
        
        public abstract bool DisplayAmount { get; }
        
        public int Amount { get; private set; }
        
        public abstract int AmountPerSlot { get; }
        
        protected abstract int Capacity { get; }

        /// <summary>
        /// Over-removal stops at zero: with Amount 3, Decrement(5) leaves 0.
        /// </summary>
        public void Decrement(int amount) {
            Amount = Mathf.Clamp(Amount - amount, 0, Capacity);
        }
        
        /// <summary>
        /// Adding stops at Capacity: with Capacity 1 and Amount 1, Increment(2) still leaves 1.
        /// </summary>
        public void Increment(int amount) {
            Amount = Mathf.Clamp(Amount + amount, 0, Capacity);
        }
        
        public bool HasAnyCapacityLeft => Amount < Capacity;

        public abstract IJourneyInventorySlotDto ToDto();
		
    }

}
