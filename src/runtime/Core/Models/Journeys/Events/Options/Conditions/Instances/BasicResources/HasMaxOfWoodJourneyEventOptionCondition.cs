using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has a maximum of wood to use in a journey event option.
    /// </summary>
    [System.Serializable]
    public class HasMaxOfWoodJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <summary>
        ///     The maximum wood amount required to be in inventory to fulfill this condition.
        /// </summary>
        [SerializeField]
        private int maxWoodAmount;


        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Wood) <= maxWoodAmount;
        }
    }
}
