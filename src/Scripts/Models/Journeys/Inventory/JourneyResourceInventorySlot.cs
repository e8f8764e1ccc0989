/*
 * Slot for a countable resource whose amount is shown. Capacity defaults to int.MaxValue, and
 * AmountPerSlot reports that same capacity.
 */
using RALVALOR.Core.Models.ResourceStorages;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyResourceInventorySlot : JourneyInventorySlot {
		private readonly JourneyResourceInventorySlotIdentifier _identifier;

        public JourneyResourceInventorySlot(ResourceType type, int amount, int capacity = int.MaxValue) : base(amount) {
			_identifier = new JourneyResourceInventorySlotIdentifier(type);
		    Capacity = capacity;
        }

		public override IJourneyInventorySlotIdentifier Identifier => _identifier;
		
		public override bool DisplayAmount => true;
		
		public override int AmountPerSlot => Capacity;

        protected override int Capacity { get; }

        public ResourceType ResourceType => _identifier.Type;

		/// <summary>
		/// Capacity is not saved, only amount and type, so a restored slot gets whatever capacity
		/// its creator passes, or the default.
		/// </summary>
		public override IJourneyInventorySlotDto ToDto() => new JourneyResourceInventorySlotDto(Amount, _identifier.Type);
		
	}

}
