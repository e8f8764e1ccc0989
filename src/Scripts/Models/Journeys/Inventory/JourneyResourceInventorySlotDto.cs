/*
 * Serializable saved form of a resource slot, keeping its amount and resource type.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    [Serializable]
    public class JourneyResourceInventorySlotDto : IJourneyInventorySlotDto {
		
		[SerializeField] private int amount;
		
		[SerializeField] private ResourceType type;
		
		public JourneyResourceInventorySlotDto() {}

        public JourneyResourceInventorySlotDto(int amount, ResourceType type) {
			this.amount = amount;
            this.type = type;
		}

		public int Amount => amount;
		
		public ResourceType Type => type;

		/// <summary>
		/// Builds a fresh identifier on each call; since identifiers compare by type, DTOs for the
		/// same resource yield equal identifiers.
		/// </summary>
		public IJourneyInventorySlotIdentifier Identifier => new JourneyResourceInventorySlotIdentifier(type);
		
	}

}
