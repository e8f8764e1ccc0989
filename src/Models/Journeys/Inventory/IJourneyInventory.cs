/*
 * Slot-based inventory. Each slot is keyed by an IJourneyInventorySlotIdentifier that supplies an
 * icon class and a description, has an amount and an AmountPerSlot, and converts to a DTO. The
 * inventory adds and removes by identifier or by slot, can move everything into another inventory,
 * can be cleared, reports its capacity and whether it holds anything, and raises a parameterless
 * OnChanged.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Inventory
{
    public interface IJourneyInventory
    {
        event JourneyInventoryChangedHandler OnChanged;
        /// <summary>
        /// Add and AddUntilSlotIsFull return an int, unlike AddSlot, which returns nothing.
        /// </summary>
        int Add(IJourneyInventorySlotIdentifier identifier, int amount);
        int AddUntilSlotIsFull(IJourneyInventorySlotIdentifier identifier, int amount);
        void AddSlot(IJourneyInventorySlotIdentifier identifier, int amount);
        void TransferAllToOtherInventory(IJourneyInventory otherInventory);
        int Amount(IJourneyInventorySlotIdentifier identifier);
        void Remove(IJourneyInventorySlotIdentifier identifier, int amount);
        /// <summary>
        /// Overload that removes from a specific slot instance instead of looking one up by
        /// identifier.
        /// </summary>
        void Remove(IJourneyInventorySlot slot, int amount);
        void Clear();
        bool HasAny { get; }
        int Capacity { get; }
        IList<IJourneyInventorySlot> Slots { get; }
        JourneyInventoryDto ToDto();
    }

    public interface IJourneyInventorySlot
    {
        IJourneyInventorySlotIdentifier Identifier { get; }
        /// <summary>
        /// Separate flag, so a slot can hold an amount that is not shown.
        /// </summary>
        bool DisplayAmount { get; }
        int Amount { get; }
        int AmountPerSlot { get; }
        bool HasAnyCapacityLeft { get; }
        void Decrement(int amount);
        void Increment(int amount);

        IJourneyInventorySlotDto ToDto();
    }

    public delegate void JourneyInventoryChangedHandler();

    /// <summary>
    /// The DTO keeps only the amount and the identifier; AmountPerSlot and DisplayAmount are not
    /// part of it.
    /// </summary>
    public interface IJourneyInventorySlotDto
    {
        int Amount { get; }
        IJourneyInventorySlotIdentifier Identifier { get; }
    }

    public interface IJourneyInventorySlotIdentifier
    {
        string IconClass { get; }
        string Description { get; }
    }
}
