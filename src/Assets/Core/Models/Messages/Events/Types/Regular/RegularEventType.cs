/*
 * Tone of a regular event: negative, neutral, positive or disaster.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Regular
{
    public enum RegularEventType
    {
        Negative,
        Neutral,
        Positive,
        Disaster
    }
}
