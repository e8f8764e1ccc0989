/*
 * Four outcomes an evaluated event option can have, from normal through blue and grayed out to
 * hidden.
 */
namespace RALVALOR.Core.Models.Messages
{
    public enum EventOptionConditionEvaluationResult
    {
        Normal,
        Blue,
        GrayedOut,
        Hidden
    }
}
