using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has lots of food to use in a journey event option.
    ///     The definition of "lots of food" is determined by a predefined weight amount of food.
    /// </summary>
    [System.Serializable]
    public class LotsOfFoodJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        [SerializeField]
        private int minFood;

        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Food) >= minFood;
        }
    }
}
