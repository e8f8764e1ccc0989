namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Explorers
{
    /// <summary>
    ///     Condition that checks if the player has at most two explorers during their journey.
    /// </summary>
    [System.Serializable]
    public class AtMostTwoExplorersJourneyEventOptionCondition : JourneyEventOptionCondition
    {
        /// <inheritdoc />
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.NumberOfExplorers <= 2;
        }
    }
}
