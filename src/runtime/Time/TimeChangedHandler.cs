/*
 * Callback for time changes, passing a tick.
 */
namespace RALVALOR.Core.Time
{
    public delegate void TimeChangedHandler(Tick tick);
}
