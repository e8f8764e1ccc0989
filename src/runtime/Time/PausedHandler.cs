/*
 * Callback raised on pause, given a tick.
 */
namespace RALVALOR.Core.Time
{
    public delegate void PausedHandler(Tick tick);
}
