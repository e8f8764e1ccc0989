/*
 * Makes an event option depend on green medicine in the journey inventory. minGreenMedicine is set
 * in the Unity inspector and defaults to one, so a single dose is enough.
 */
using System;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Medicine
{
    [Serializable]
    public class HasGreenMedicineJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <summary>
        /// A value of zero or less lets the condition pass for every inventory.
        /// </summary>
        [SerializeField]
        private int minGreenMedicine = 1;

        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.GreenMedicine) >= minGreenMedicine;
        }
    }
}
