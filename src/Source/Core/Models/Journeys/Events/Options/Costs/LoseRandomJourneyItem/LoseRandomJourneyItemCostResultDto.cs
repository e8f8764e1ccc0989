/*
 * Stores which journey item the cost picked, so ToModel rebuilds a result with that item fixed
 * instead of drawing a new random one.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.LoseRandomJourneyItem
{
    [Serializable]
    public class LoseRandomJourneyItemCostResultDto : IJourneyEventOptionCostResultDto
    {
        [SerializeField]
        private JourneyItem journeyItem;

        public LoseRandomJourneyItemCostResultDto(JourneyItem journeyItem)
        {
            this.journeyItem = journeyItem;
        }

        public JourneyItem JourneyItem => journeyItem;

        public IJourneyEventOptionCostResult ToModel() => new LoseRandomJourneyItemCostResult(journeyItem);
    }
}
