/*
 * A three-level sentiment scale for traits: positive, neutral or negative.
 */
namespace RALVALOR.Core.Attributes
{
    public enum TraitSentimentType
    {
        Positive,
        Neutral,
        Negative
    }
}
