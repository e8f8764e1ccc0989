/*
 * Slot for a single journey item: capacity and amount per slot are both 1, and its amount is
 * hidden, so any increment past one is clamped away.
 */
namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyItemInventorySlot : JourneyInventorySlot {
        private readonly JourneyItemInventorySlotIdentifier _identifier;

        public JourneyItemInventorySlot(JourneyItem item, int amount) : base(amount) {
            _identifier = new JourneyItemInventorySlotIdentifier(item);
        }
        
        public override IJourneyInventorySlotIdentifier Identifier => _identifier;
        
        public JourneyItem Item => _identifier.Item;

        public override bool DisplayAmount => false;
        
        public override int AmountPerSlot => 1;
        
        protected override int Capacity => 1;

        /// <summary>
        /// Only the amount and item are saved; the identifier is rebuilt from the item when the DTO
        /// is read.
        /// </summary>
        public override IJourneyInventorySlotDto ToDto() => new JourneyItemInventorySlotDto(Amount, _identifier.Item);
		
    }

}
