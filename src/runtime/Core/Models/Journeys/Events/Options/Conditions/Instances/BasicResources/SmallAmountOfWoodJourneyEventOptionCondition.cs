using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has a small amount of wood to use in a journey event option.
    ///     The definition of "small amount" is determined by a predefined weight amount of wood.
    /// </summary>
    [System.Serializable]
    public class SmallAmountOfWoodJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <summary>
        ///     The minimum amount of wood required to fulfill this condition.
        /// </summary>
        [SerializeField]
        private int minWoodAmount = 5;

        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Wood) >= minWoodAmount;
        }
    }
}
