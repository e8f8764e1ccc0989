/*
 * Serializable snapshot of a resource loss as a type and the unsigned amount rolled; ToModel
 * rebuilds the result from those values, and the clamp against the inventory happens only when
 * that result is applied.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.LoseResources
{
    [Serializable]
    public class LoseResourcesEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private ResourceType type;
        [SerializeField] private int amount;

        public LoseResourcesEffectResultDto(ResourceType type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }
        
        public ResourceType Type => type;
        public int Amount => amount;

        public IJourneyEventEffectResult ToModel()
        {
            return new LoseResourcesEffectResult(type, amount);
        }
    }
}
