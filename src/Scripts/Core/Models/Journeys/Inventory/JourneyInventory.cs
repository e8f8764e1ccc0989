/*
 * Slot-based journey inventory that stores items and resources in up to Capacity slots. Adding
 * first tops up matching slots that still have room, then opens new slots, and returns whatever
 * did not fit to the caller. Removing decrements matching slots and, when removeSlots was set,
 * drops the ones that reach zero. The add methods, a nonzero remove and Clear raise OnChanged. A
 * transfer lets the other inventory accept what it can, then takes exactly that much from each
 * source slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Journeys.Inventory {
    public class JourneyInventory : IJourneyInventory {
        public IList<IJourneyInventorySlot> Slots { get; } = new List<IJourneyInventorySlot>();

        /// <summary>
        /// When true, slots emptied by a removal are taken out of Slots; when false they stay in
        /// the list with amount zero.
        /// </summary>
        private readonly bool _removeSlots;
        private readonly int _resourceSlotCapacity;
        
        public JourneyInventory(int capacity, int resourceSlotCapacity, bool removeSlots) {
            Capacity = capacity;
            _resourceSlotCapacity = resourceSlotCapacity;
            _removeSlots = removeSlots;
        }

        public int Capacity { get; }
        public event JourneyInventoryChangedHandler OnChanged;

        public int Add(IJourneyInventorySlotIdentifier identifier, int amount) {
            foreach (var slot in Slots) {
                if (amount == 0) break;
                if (!slot.HasAnyCapacityLeft || !slot.Identifier.Equals(identifier)) continue;
                var before = slot.Amount; 
                slot.Increment(amount);
                // The accepted amount is measured from the change in slot.Amount, so a slot that
                // takes only part leaves the rest: a slot taking 2 of 5 leaves 3 for new slots.
                amount -= slot.Amount - before;
            }

            // New slots open only while Slots.Count is below Capacity; the returned remainder is
            // what could not be stored, or 0 when everything fit.
            while (amount > 0 && Slots.Count < Capacity) {
                var slot = CreateSlotFor(identifier);
                slot.Increment(amount);
                amount -= slot.Amount;
                Slots.Add(slot);
            }
            OnChanged?.Invoke();
            return amount;
        }

        public int AddUntilSlotIsFull(IJourneyInventorySlotIdentifier identifier, int amount) {
            var remainingAmountToAdd = amount;
            foreach (var slot in Slots) {
                if (remainingAmountToAdd == 0) break;
                if (!slot.HasAnyCapacityLeft || !slot.Identifier.Equals(identifier)) continue;
                var before = slot.Amount; 
                slot.Increment(remainingAmountToAdd);
                remainingAmountToAdd -= slot.Amount - before;
                // Unlike Add, only the first matching slot with room is topped up before falling
                // through to new slots.
                break;
            }
            
            while (remainingAmountToAdd > 0 && Slots.Count < Capacity) {
                var slot = CreateSlotFor(identifier);
                slot.Increment(remainingAmountToAdd);
                remainingAmountToAdd -= slot.Amount;
                Slots.Add(slot);
            }
            OnChanged?.Invoke();
            return remainingAmountToAdd;
        }

        public void TransferAllToOtherInventory(IJourneyInventory otherInventory) {
            // Iterates a snapshot because Remove may delete emptied slots from Slots during the
            // loop.
            foreach (var slot in this.Slots.ToArray()) {
                var amount = slot.Amount;
                var remainingAmount = otherInventory.AddUntilSlotIsFull(slot.Identifier, amount);
                // Removes from this exact slot only what the other inventory accepted; if it
                // accepted nothing, Remove returns at once.
                Remove(slot, amount - remainingAmount);
            }
        }

        /// <summary>
        /// Appends a fresh slot without checking Capacity and without merging into an existing
        /// matching slot.
        /// </summary>
        public void AddSlot(IJourneyInventorySlotIdentifier identifier, int amount) {
            var slot = CreateSlotFor(identifier);
            slot.Increment(amount);
            Slots.Add(slot);
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Totals every slot whose identifier Equals the given one, so an amount split across
        /// several slots is summed.
        /// </summary>
        public int Amount(IJourneyInventorySlotIdentifier identifier) {
            var amount = 0;
            foreach (var slot in Slots) {
                if (slot.Identifier.Equals(identifier)) {
                    amount += slot.Amount;
                }
            }

            return amount;
        }

        public void Remove(IJourneyInventorySlot slot, int amount) {
            Remove(slot.Identifier, Enumerable.Repeat(slot, count: 1), amount);
        }

        public void Remove(IJourneyInventorySlotIdentifier identifier, int amount) {
            Remove(identifier, Slots, amount);
        }

        private void Remove(IJourneyInventorySlotIdentifier identifier, IEnumerable<IJourneyInventorySlot> slotsToTakeFrom, int amount) {
            if (amount == 0) return;
            List<IJourneyInventorySlot> slotsToRemove = null;
            foreach (var slot in slotsToTakeFrom) {
                if (!slot.Identifier.Equals(identifier)) continue;
                var before = slot.Amount;
                slot.Decrement(amount);
                amount -= before - slot.Amount;
                if (slot.Amount == 0 && _removeSlots) {
                    // Emptied slots are collected and removed after the loop because
                    // slotsToTakeFrom can be Slots itself, and a List cannot change while it is
                    // enumerated.
                    slotsToRemove ??= new List<IJourneyInventorySlot>();
                    slotsToRemove.Add(slot);
                }
            }
            
            if (slotsToRemove != null) {
                foreach (var slot in slotsToRemove) {
                    Slots.Remove(slot);
                }   
            }

            // The throw comes after the decrements and slot removals, so those changes stay in
            // place and OnChanged is not raised.
            if (amount > 0) {
                throw new ArgumentException("Can not remove more than there is");
            }
            OnChanged?.Invoke();
        }

        public void Clear() {
            Slots.Clear();
            OnChanged?.Invoke();
        }

        public bool HasAny {
            get {
                foreach (var slot in Slots) {
                    if (slot.Amount > 0) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Adds a slot backed by a resource storage; unlike the other adders, it raises no
        /// OnChanged.
        /// </summary>
        public void AddResourceStorageSlot(IResourceStorage resourceStorage, ResourceType resourceType) {
            if (Slots.Count >= Capacity) {
                throw new ArgumentException("Number of slots is already at capacity");
            }
            Slots.Add(new JourneyResourceStorageInventorySlot(resourceStorage, resourceType));
        }

        private IJourneyInventorySlot CreateSlotFor(IJourneyInventorySlotIdentifier identifier) {
            if (identifier is JourneyItemInventorySlotIdentifier itemIdentifier) {
                return new JourneyItemInventorySlot(itemIdentifier.Item, amount: 0);
            }
            if (identifier is JourneyResourceInventorySlotIdentifier resourceIdentifier) {
                // A resource slot gets floor(resourceSlotCapacity / the type's required capacity)
                // as its third argument, so 100 and 3 give 33. Any identifier other than an item
                // or resource one throws ArgumentException.
                return new JourneyResourceInventorySlot(resourceIdentifier.Type, amount: 0, Mathf.FloorToInt((float) _resourceSlotCapacity / resourceIdentifier.Type.GetRequiredCapacity()));
            }
            throw new ArgumentException();
        }

        public JourneyInventoryDto ToDto() {
            // Each slot converts itself, so an inventory holding the empty slot throws here.
            return new JourneyInventoryDto(Slots.Select(slot => slot.ToDto()));
        }
    }
}
