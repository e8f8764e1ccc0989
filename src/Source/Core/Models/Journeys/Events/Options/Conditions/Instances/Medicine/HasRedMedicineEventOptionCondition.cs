using System;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ResourceStorages;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;
using IJourneyResourceInventorySlot = RALVALOR.Core.Models.Journeys.Inventory.IJourneyResourceInventorySlot;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Medicine
{
    [Serializable]
    public class HasRedMedicineJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        [SerializeField]
        private int minRedMedicine = 1;
        
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.RedMedicine) >= minRedMedicine;
        }
    }
}
