using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has a small amount of stone to use in a journey event option.
    ///     The definition of "small amount" is determined by a predefined weight amount of stone.
    /// </summary>
    [System.Serializable]
    public class SmallAmountOfStoneJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <summary>
        ///     The minimum amount of stone required to fulfill this condition.
        /// </summary>
        [SerializeField]
        private int minAmountStone = 1;

        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Stone) >= minAmountStone;
        }
    }
}
