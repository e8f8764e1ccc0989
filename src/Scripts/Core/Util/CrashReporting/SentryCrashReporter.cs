/*
 * Forwards each reported exception to Sentry's SDK as a captured exception event.
 */
using System;
using Sentry;

namespace RALVALOR.Core.Util.CrashReporting
{
    public class SentryCrashReporter : ICrashReporter
    {
        public void Report(Exception exception)
        {
            SentrySdk.CaptureException(exception);
        }
    }
}
