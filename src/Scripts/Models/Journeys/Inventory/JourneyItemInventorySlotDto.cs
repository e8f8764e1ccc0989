/*
 * Serializable saved form of an item slot, keeping its amount and item in private serialized
 * fields.
 */
using System;
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    [Serializable]
    public class JourneyItemInventorySlotDto : IJourneyInventorySlotDto {

		[SerializeField] private int amount;
		
		[SerializeField] private JourneyItem item;
		
		public JourneyItemInventorySlotDto() {}

        public JourneyItemInventorySlotDto(int amount, JourneyItem item) {
			this.amount = amount;
            this.item = item;
		}

		public int Amount => amount;
		
		public JourneyItem Item => item;

		/// <summary>
		/// Builds a new identifier on every call. Identifiers compare by item, so equal items still
		/// give equal identifiers.
		/// </summary>
		public IJourneyInventorySlotIdentifier Identifier => new JourneyItemInventorySlotIdentifier(item);

    }

}
