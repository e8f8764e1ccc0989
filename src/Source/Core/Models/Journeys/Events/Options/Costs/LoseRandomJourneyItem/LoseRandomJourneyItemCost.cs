/*
 * Defines a cost with no settings that creates a fresh LoseRandomJourneyItemCostResult each time;
 * that result decides which item is lost.
 */
using System;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.LoseRandomJourneyItem
{
    [Serializable]
    [SerializeReferenceEditor.Scripts.SRNameAttribute("LoseRandomJourneyItem")]
    public class LoseRandomJourneyItemCost : IJourneyEventOptionCost
    {
        public IJourneyEventOptionCostResult ToResult()
        {
            return new LoseRandomJourneyItemCostResult();
        }
    }
}
