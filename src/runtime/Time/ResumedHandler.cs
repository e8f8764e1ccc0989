/*
 * Callback raised on resume, given a tick.
 */
namespace RALVALOR.Core.Time
{
    public delegate void ResumedHandler(Tick tick);
}
