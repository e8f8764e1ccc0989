/*
 * Lists the lifecycle states of a quadrant and the handler that passes a new status; Locked is 0
 * and thus the default.
 */
namespace RALVALOR.Core.Models.Quadrants
{
    public enum QuadrantStatus
    {
        Locked,
        ReadyToSetup,
        CaravanSent,
        Unlocked,
        Abandoned,
        Destroyed
    }

    public delegate void StatusChangedHandler(QuadrantStatus status);
}
