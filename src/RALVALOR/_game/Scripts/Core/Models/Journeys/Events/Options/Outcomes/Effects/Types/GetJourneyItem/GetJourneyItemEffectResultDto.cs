/*
 * Serializable snapshot of a granted journey item; ToModel rebuilds the result with the same item,
 * and JourneyItem exposes it to readers of saved data.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetJourneyItem
{
    [Serializable]
    public class GetJourneyItemEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private JourneyItem journeyItem;

        public GetJourneyItemEffectResultDto(JourneyItem journeyItem)
        {
            this.journeyItem = journeyItem;
        }

        public JourneyItem JourneyItem => journeyItem;

        public IJourneyEventEffectResult ToModel()
        {
            return new GetJourneyItemEffectResult(journeyItem);
        }
    }
}
