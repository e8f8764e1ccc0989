/*
 * Names the three possible interaction outcomes and maps each one to the emoticon sprite text
 * shown for it.
 */
using System;
using RALVALOR.Core.Localization.Attributes;

namespace RALVALOR.Core.AgentBehaviour.Interactions
{
    [StringAsset]
    public enum InteractionResult
    {
        Positive,
        Neutral,
        Negative
    }

    public static class InteractionResultExtensions
    {
        /// <summary>
        /// A value outside the three outcomes throws instead of returning an empty sprite.
        /// </summary>
        public static string ToEmoticon(this InteractionResult result)
        {
            return result switch
            {
                InteractionResult.Positive => Emoticon.InteractionResultPositive.ToSprite(),
                InteractionResult.Neutral => Emoticon.InteractionResultNeutral.ToSprite(),
                InteractionResult.Negative => Emoticon.InteractionResultNegative.ToSprite(),
                _ => throw new ArgumentOutOfRangeException(nameof(result), result, "no emoticon defined")
            };
        }
    }
}
