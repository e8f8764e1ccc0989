using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources
{
    /// <summary>
    ///     This condition checks if the player has lots of wood to use in a journey event option.
    /// </summary>
    [System.Serializable]
    public class LotsOfWoodJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        [SerializeField]
        private int minWood;

        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetAmountInInventory(ResourceType.Wood) >= minWood;
        }
    }
}
