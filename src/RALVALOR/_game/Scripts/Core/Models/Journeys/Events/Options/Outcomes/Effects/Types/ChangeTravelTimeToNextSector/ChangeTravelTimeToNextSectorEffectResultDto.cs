/*
 * Serializable snapshot of a travel-time change; ToModel rebuilds the result with the same float,
 * and Change exposes that value to readers of saved data.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector
{
    [Serializable]
    public class ChangeTravelTimeToNextSectorEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private float change;

        public ChangeTravelTimeToNextSectorEffectResultDto(float change)
        {
            this.change = change;
        }
        
        public float Change => change;

        public IJourneyEventEffectResult ToModel()
        {
            return new ChangeTravelTimeToNextSectorEffectResult(change);
        }
    }
}
