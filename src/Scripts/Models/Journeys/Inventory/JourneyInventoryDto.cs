/*
 * Serializable container that stores a mixed sequence of inventory slot DTOs by splitting them
 * into one list per concrete class, resources and items. GetTypeId maps each DTO to an id and
 * GetList maps that id to its list, so the two switches must stay in step when a slot type is
 * added.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;


namespace RALVALOR.Core.Models.Journeys.Inventory {

	[Serializable]
	public class JourneyInventoryDto : PolymorphicContainerDto<IJourneyInventorySlotDto> {

        [UnityEngine.SerializeField] private List<JourneyResourceInventorySlotDto> resources;
        [UnityEngine.SerializeField] private List<JourneyItemInventorySlotDto> items;
		
		/// <summary>
		/// Both lists are created before Save runs, because GetList hands them out and they would
		/// otherwise still be null.
		/// </summary>
		public JourneyInventoryDto(IEnumerable<IJourneyInventorySlotDto> dtos) {
            resources = new List<JourneyResourceInventorySlotDto>();
            items = new List<JourneyItemInventorySlotDto>();
			Save(dtos);
		}

		/// <summary>
		/// Resources map to 0 and items to 1, the same ids GetList accepts; any other DTO type
		/// throws.
		/// </summary>
		protected override int GetTypeId(IJourneyInventorySlotDto dto) => dto switch {
            JourneyResourceInventorySlotDto => 0,
            JourneyItemInventorySlotDto => 1,
			_ => throw new ArgumentOutOfRangeException(nameof(dto), dto, "is not mapped to type id"),
		};

		protected override System.Collections.IList GetList(int typeId) => typeId switch {
			0 => resources,
			1 => items,
			_ => throw new ArgumentOutOfRangeException(nameof(typeId), typeId, "is not mapped to list"),
		};

	}

}
