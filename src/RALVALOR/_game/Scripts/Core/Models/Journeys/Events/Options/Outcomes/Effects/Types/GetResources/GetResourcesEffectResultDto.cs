/*
 * Serializable snapshot of a resource grant as a type and an amount; ToModel rebuilds the result
 * from both values, and the read-only getters expose them to readers of saved data.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetResources
{
    [Serializable]
    public class GetResourcesEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private ResourceType type;
        [SerializeField] private int amount;

        public GetResourcesEffectResultDto(ResourceType type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }
        
        public ResourceType Type => type;
        public int Amount => amount;

        public IJourneyEventEffectResult ToModel()
        {
            return new GetResourcesEffectResult(type, amount);
        }
    }
}
