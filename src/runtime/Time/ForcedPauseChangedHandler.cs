/*
 * Callback for forced-pause changes, given a tick.
 */
namespace RALVALOR.Core.Time
{
    public delegate void ForcedPauseChangedHandler(Tick tick);
}
