/*
 * Sends one exception to crash reporting.
 */
using System;

namespace RALVALOR.Core.Util.CrashReporting
{
    public interface ICrashReporter
    {
        void Report(Exception exception);
    }
}
