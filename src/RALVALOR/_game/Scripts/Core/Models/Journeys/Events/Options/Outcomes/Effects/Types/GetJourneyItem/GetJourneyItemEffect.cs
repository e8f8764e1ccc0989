/*
 * Copies the configured journey item into a result; the journey event argument plays no part.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetJourneyItem
{
    [Serializable]
    [SRName("GetJourneyItem")]
    public class GetJourneyItemEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private JourneyItem item;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            return new GetJourneyItemEffectResult(item);
        }
    }
}
