/*
 * Conditions that gate journey event options. Each condition evaluates an IJourneyState and
 * carries an IsBlue flag. The enum gives every condition a fixed number, and
 * IJourneyEventOptionConditions exposes one condition instance for each enum member except None.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions
{
    public interface IJourneyEventOptionCondition
    {
        /// <summary>
        /// Receives the same IJourneyState view that IJourneyEventCategory.Matches evaluates.
        /// </summary>
        bool IsFulfilled(IJourneyState journeyState);
        /// <summary>
        /// IJourneyEventOption also exposes IsBlue, so an option and its condition each carry this
        /// flag.
        /// </summary>
        bool IsBlue { get; }
    }

    /// <summary>
    /// Values 1 to 18 are each used exactly once, but the declaration order differs from the
    /// numeric order (for example AtMostTwoExplorers is 13 and SmallAmountOfStone is 18). Match
    /// members by value, not by position.
    /// </summary>
    public enum JourneyEventOptionConditionId
    {
        /// <summary>
        /// None is 0 and therefore the default value. IJourneyEventOptionConditions has no property
        /// for it, so a lookup from this enum to a condition instance must handle None separately.
        /// </summary>
        None = 0,
        LotsOfWood = 1,
        LotsOfFood = 2,
        AtLeastTwoExplorers = 3,
        AtLeastThreeExplorers = 4,
        AtMostTwoExplorers = 13,
        HasGreenMedicine = 5,
        HasYellowMedicine = 6,
        HasRedMedicine = 7,
        SmallAmountOfFood = 8,
        SmallAmountOfWood = 9,
        SmallAmountOfStone = 18,
        HasMaxOfFood = 10,
        HasMaxOfWood = 11,
        HasAnyJourneyItem = 12,
        HighSleepNeed = 14,
        HighFoodNeed = 15,
        HighSocialNeed = 16,
        HighSpiritualNeed = 17
    }

    /// <summary>
    /// Has one property for each of the 18 non-None condition ids, named the same as the enum
    /// members.
    /// </summary>
    public interface IJourneyEventOptionConditions
    {
        IJourneyEventOptionCondition AtLeastTwoExplorers { get; }
        IJourneyEventOptionCondition AtLeastThreeExplorers { get; }
        IJourneyEventOptionCondition AtMostTwoExplorers { get; }
        IJourneyEventOptionCondition HighSleepNeed { get; }
        IJourneyEventOptionCondition HighFoodNeed { get; }
        IJourneyEventOptionCondition HighSocialNeed { get; }
        IJourneyEventOptionCondition HighSpiritualNeed { get; }
        IJourneyEventOptionCondition LotsOfWood { get; }
        IJourneyEventOptionCondition LotsOfFood { get; }
        IJourneyEventOptionCondition SmallAmountOfFood { get; }
        IJourneyEventOptionCondition SmallAmountOfWood { get; }
        IJourneyEventOptionCondition SmallAmountOfStone { get; }
        IJourneyEventOptionCondition HasMaxOfFood { get; }
        IJourneyEventOptionCondition HasMaxOfWood { get; }
        IJourneyEventOptionCondition HasGreenMedicine { get; }
        IJourneyEventOptionCondition HasYellowMedicine { get; }
        IJourneyEventOptionCondition HasRedMedicine { get; }
        IJourneyEventOptionCondition HasAnyJourneyItem { get; }
    }
}
