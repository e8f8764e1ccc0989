/*
 * Read-only facade over a journey that reads its explorers and inventory live each time a property
 * is accessed.
 */
using System;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Journeys {
    public class JourneyState : IJourneyState {
        private readonly IJourney _journey;

        public JourneyState(IJourney journey, JourneyStateModifiers modifiers) {
            _journey = journey;
            Modifiers = modifiers;
        }

        /// <summary>
        /// Explorer values are nullable; a null, which the messages tie to no explorers being
        /// present, becomes an InvalidOperationException.
        /// </summary>
        public float Fear => _journey.Explorers.Fear ?? throw new InvalidOperationException("No explorers present");
        public float Discontent => _journey.Explorers.Discontent ?? throw new InvalidOperationException("No explorers present");
        public float GetNeed(NeedType needType) => _journey.Explorers.GetNeed(needType) ?? throw new InvalidOperationException("No explorers present");
        public int CurrentStep => _journey.CurrentStep;
        public bool IsReturning => _journey.IsLastReturning;
        public int NumberOfExplorers => _journey.Explorers.Registration.Count;
        /// <summary>
        /// Builds a new resource identifier on every call, so the lookup depends on Amount's Equals
        /// comparison rather than on reference identity.
        /// </summary>
        public int GetAmountInInventory(ResourceType type) => _journey.Inventory.Amount(new JourneyResourceInventorySlotIdentifier(type));
        /// <summary>
        /// Counts item units by summing the amounts of item slots only; resource and empty slots
        /// are left out.
        /// </summary>
        public int NumberOfJourneyItems => _journey.Inventory.Slots.OfType<JourneyItemInventorySlot>().Sum(slot => slot.Amount);
        public JourneyStateModifiers Modifiers { get; }
    }
}
