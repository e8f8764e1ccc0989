/*
 * Inventory slot with no count of its own: it reads and writes a shared IResourceStorage for one
 * resource type, so every change lands directly in that storage. It reports unlimited room and
 * cannot be saved as a DTO.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyResourceStorageInventorySlot : IJourneyInventorySlot {
        private readonly IResourceStorage _resourceStorage;
        private readonly JourneyResourceInventorySlotIdentifier _identifier;

        public JourneyResourceStorageInventorySlot(IResourceStorage resourceStorage, ResourceType type) {
            _resourceStorage = resourceStorage;
            _identifier = new JourneyResourceInventorySlotIdentifier(type);
        }

        public IJourneyInventorySlotIdentifier Identifier => _identifier;

        public bool DisplayAmount => true;

        /// <summary>
        /// The storage amount is floored, so 4.7 units show as 4.
        /// </summary>
        public int Amount => Mathf.FloorToInt(_resourceStorage.Amount(_identifier.Type));

        /// <summary>
        /// Units per slot are 12 divided by the type's required capacity, floored. For example, a
        /// required capacity of 5 gives 12 / 5 = 2.4, which becomes 2.
        /// </summary>
        public int AmountPerSlot => Mathf.FloorToInt(12f / _identifier.Type.GetRequiredCapacity());
		
        public void Decrement(int amount) {
            _resourceStorage.Remove(_identifier.Type, amount);
        }

        public void Increment(int amount) {
            _resourceStorage.Add(_identifier.Type, amount);
        }

        /// <summary>
        /// Always reports room left; the storage's own limits are not consulted here.
        /// </summary>
        public bool HasAnyCapacityLeft => true;

        public IJourneyInventorySlotDto ToDto() {
            // Throws on any call, so code that saves slots has to skip this kind.
            throw new InvalidOperationException("should never be converted into a dto");
        }
        
    }

}
