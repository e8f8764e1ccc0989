/*
 * Makes an event option available only while the journey carries at least one journey item, which
 * means the state's item count is above zero.
 */
using System;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.JourneyItems
{
    [Serializable]
    public class HasAnyJourneyItemJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.NumberOfJourneyItems > 0;
        }
    }
}
