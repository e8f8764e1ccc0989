/*
 * Callback for game speed changes, given a tick.
 */
namespace RALVALOR.Core.Time
{
    public delegate void SpeedChangedHandler(Tick tick);
}
