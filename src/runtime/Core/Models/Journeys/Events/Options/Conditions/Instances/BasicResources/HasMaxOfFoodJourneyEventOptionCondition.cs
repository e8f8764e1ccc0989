using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has a maximum of food to use in a journey event option.
    /// </summary>
    [System.Serializable]
    public class HasMaxOfFoodJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <summary>
        ///     The maximum food amount required to fulfill this condition.
        /// </summary>
        [SerializeField]
        private int maxFoodAmount;

        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Food) <= maxFoodAmount;
        }
    }
}
