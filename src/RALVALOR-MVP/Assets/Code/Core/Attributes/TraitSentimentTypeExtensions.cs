/*
 * Tests whether the sign of an agent's effective trait value matches a sentiment. Positive means
 * above zero, neutral means exactly zero, and negative means below zero. Because disabled traits
 * read 0, only the neutral sentiment matches while traits are disabled.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using RALVALOR.Core.Models.Agents;

    public static class TraitSentimentTypeExtensions
    {
        public static bool HasSentimentForTrait(this TraitSentimentType traitSentimentType, Agent agent, BasicTraitType traitType)
        {
            var trait = agent.BasicTraits.ByType(traitType);
            return traitSentimentType switch
            {
                TraitSentimentType.Positive => trait.Value > 0,
                TraitSentimentType.Neutral => trait.Value == 0,
                TraitSentimentType.Negative => trait.Value < 0,
                _ => throw new ArgumentOutOfRangeException(nameof(traitSentimentType), traitSentimentType, null)
            };
        }
    }
}
