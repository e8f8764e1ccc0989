/*
 * Copies the configured travel-time change into a result without any randomness; the journey event
 * argument is ignored, so every result gets the same value.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector
{
    [Serializable]
    [SRName("ChangeTravelTimeToNextSector")]
    public class ChangeTravelTimeToNextSectorEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private float change;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            return new ChangeTravelTimeToNextSectorEffectResult(change);
        }
    }
}
