/*
 * Times a single action on a reused stopwatch and returns the whole elapsed milliseconds,
 * truncated, as a float.
 */
using System;
using System.Diagnostics;

namespace RALVALOR.Core.Util
{
    public static class StopwatchExtensions
    {
        public static float MeasureAction(this Stopwatch stopwatch, Action action)
        {
            stopwatch.Restart();
            action.Invoke();
            stopwatch.Stop();
            return stopwatch.ElapsedMilliseconds;
        }
    }
}
