/*
 * Serializable snapshot of a resource cost's type and amount, stored under type id 0 in
 * JourneyEventOptionCostsResultsDto. ToModel rebuilds the result, and its Journey must be set
 * again because the snapshot does not hold it.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.Types
{
    [Serializable]
    public class JourneyEventOptionResourcesCostResultDto : IJourneyEventOptionCostResultDto
    {
        [SerializeField]
        private ResourceType type;
        [SerializeField]
        private int amount;

        public JourneyEventOptionResourcesCostResultDto(ResourceType type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }

        public ResourceType Type => type;
        public int Amount => amount;

        public IJourneyEventOptionCostResult ToModel() => new JourneyEventOptionResourcesCostResult(type, amount);
    }
}
