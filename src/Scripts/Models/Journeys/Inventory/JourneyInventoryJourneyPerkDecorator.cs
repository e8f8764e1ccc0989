/*
 * Wraps another journey inventory and mirrors journey item amounts as perks. Each unit added
 * through Add to a journey item slot creates a JourneyItemPerk that applies its modification to
 * the shared Modifiers, and each unit removed takes back the oldest such perk. Storage, capacity,
 * slots, events and DTOs all come from the wrapped inventory; this class only keeps the per-item
 * lists of applied perks. AddUntilSlotIsFull and AddSlot pass straight through and create no
 * perks, and slots with other identifier types get no perk handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Journeys.Perks;
using RALVALOR.Core.Util.Logging;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyInventoryJourneyPerkDecorator : IJourneyInventory {
        
	    private readonly IJourneyInventory _inventory;
        private readonly int _journeyId;
	    private readonly Modifiers _modifiers;
	    private readonly Func<JourneyItem, IJourneyItemPerkDefinition> _journeyItemPerks;
	    /// <summary>
	    /// Per item, the perks applied so far in creation order; removal takes index 0, so the
	    /// oldest perk goes first.
	    /// </summary>
	    private readonly IDictionary<JourneyItem, IList<JourneyItemPerk>> _appliedJourneyItemPerks = new Dictionary<JourneyItem, IList<JourneyItemPerk>>();
	    
        /// <summary>
        /// Static, so the counter is shared by every decorator, and each created perk gets the next
        /// number within the process.
        /// </summary>
        private static int _nextPerkId = 1;

	    private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(JourneyInventoryJourneyPerkDecorator));
		

		public JourneyInventoryJourneyPerkDecorator(IJourneyInventory inventory, int journeyId, Modifiers modifiers, Func<JourneyItem, IJourneyItemPerkDefinition> journeyItemPerks) {
			_inventory = inventory;
            _journeyId = journeyId;
            _modifiers = modifiers;
            _journeyItemPerks = journeyItemPerks;
        }
		
		
        /// <summary>
        /// Handlers are registered on the wrapped inventory itself, so they fire on its changes.
        /// </summary>
        public event JourneyInventoryChangedHandler OnChanged {
            add => _inventory.OnChanged += value;
            remove => _inventory.OnChanged -= value;
        }

        public int Add(IJourneyInventorySlotIdentifier identifier, int amount) {
            // Perks are created for amount minus the value the wrapped inventory returns, and that
            // same value goes back to the caller; adding 5 when it returns 2 creates 3 perks.
            int numberOfAddedPerks = _inventory.Add(identifier, amount);
            AddJourneyItemPerks(identifier, amount - numberOfAddedPerks);
            return numberOfAddedPerks;
        }
		
        public int AddUntilSlotIsFull(IJourneyInventorySlotIdentifier identifier, int amount) {
            return _inventory.AddUntilSlotIsFull(identifier, amount);
        }
		
        public void TransferAllToOtherInventory(IJourneyInventory otherInventory) {
            // The slots are copied first because Remove changes the wrapped inventory while the
            // loop runs.
            foreach (var slot in _inventory.Slots.ToArray()) {
                var amount = slot.Amount;
                // Removes the slot amount minus what the other inventory's AddUntilSlotIsFull
                // returns: with 4 units in the slot and 1 returned, 3 units and up to 3 perks are
                // removed here. The other inventory receives the items through a path that creates
                // no perks in a decorator.
                Remove(slot, amount - otherInventory.AddUntilSlotIsFull(slot.Identifier, amount));
            }
        }
		
        public int Amount(IJourneyInventorySlotIdentifier identifier) {
            return _inventory.Amount(identifier);
        }

        public void Remove(IJourneyInventorySlotIdentifier identifier, int amount) {
            _inventory.Remove(identifier, amount);
            RemoveJourneyItemPerks(identifier, amount);
        }

        public void Remove(IJourneyInventorySlot slot, int amount) {
            _inventory.Remove(slot, amount);
            RemoveJourneyItemPerks(slot.Identifier, amount);
        }

        public void Clear() {
            // Perks are taken back before the wrapped inventory is cleared, while its slots still
            // report their amounts.
            foreach (var slot in _inventory.Slots) {
                RemoveJourneyItemPerks(slot.Identifier, slot.Amount);
            }
            _inventory.Clear();
        }

        public bool HasAny => _inventory.HasAny;

        public int Capacity => _inventory.Capacity;

        public IList<IJourneyInventorySlot> Slots => _inventory.Slots;

        public JourneyInventoryDto ToDto() {
            return _inventory.ToDto();
        }

        public void AddSlot(IJourneyInventorySlotIdentifier identifier, int amount) {
            _inventory.AddSlot(identifier, amount);
        }
        
        private void AddJourneyItemPerks(IJourneyInventorySlotIdentifier identifier, int numberOfPerksToAdd) {
             if (identifier is JourneyItemInventorySlotIdentifier journeyItemSlotIdentifier) {
                while (numberOfPerksToAdd > 0) {
                    numberOfPerksToAdd--;
					var item = journeyItemSlotIdentifier.Item;
					IJourneyItemPerkDefinition journeyItemPerkDefinition;
					try {
						// A lookup that throws ArgumentException skips only that unit, with a
						// warning, so the item ends up with fewer perks than units. Later removals
						// of those units find no perk and do nothing.
						journeyItemPerkDefinition = _journeyItemPerks(item);
					} catch (ArgumentException) {
						Logger.LogWarning($"{nameof(JourneyItemPerkDefinition)} of {item} is missing]");
						continue;
					}
					var journeyItemPerk = new JourneyItemPerk(new JourneyItemPerkId(_nextPerkId++, item), _journeyId, journeyItemPerkDefinition, _modifiers);
                    // The modification is applied as soon as the perk is created, before the perk
                    // is stored.
                    journeyItemPerk.ApplyModification();
                    if (!_appliedJourneyItemPerks.ContainsKey(item)) {
                        _appliedJourneyItemPerks.Add(item, new List<JourneyItemPerk>());
                    }
                    _appliedJourneyItemPerks[item].Add(journeyItemPerk);
                }
            }
        }
        
        private void RemoveJourneyItemPerks(IJourneyInventorySlotIdentifier identifier, int numberOfPerksToRemove) {
            if (identifier is JourneyItemInventorySlotIdentifier journeyItemSlotIdentifier) {
                while(numberOfPerksToRemove > 0) {
                    numberOfPerksToRemove--;
                    var item = journeyItemSlotIdentifier.Item;
                    // Guards against units that never got a perk, such as a skipped lookup or
                    // items added through AddUntilSlotIsFull or AddSlot.
                    if (_appliedJourneyItemPerks.ContainsKey(item) && _appliedJourneyItemPerks[item].Count > 0) {
                        // The modification is undone before the perk is dropped from the list.
                        _appliedJourneyItemPerks[item][0].RemoveModification();
                        _appliedJourneyItemPerks[item].RemoveAt(0);
                    }
                }
            }
        }

    }

}
