/*
 * Phases of an inner conflict event: start, scoring, fight and end.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.InnerConflicts
{
    public enum InnerConflictEventType
    {
        Start,
        Scoring,
        Fight,
        End
    }
}
