/*
 * Exposes the injected crash reporter through a static property so that static code can reach it.
 * Instance is null before Initialize runs and again after Dispose, so static callers must check
 * it.
 */
using System;
using Zenject;

namespace RALVALOR.Core.Util.CrashReporting
{
    public class CrashReporterInstanceHolder : IInitializable, IDisposable
    {
        private readonly ICrashReporter _crashReporter;

        public static ICrashReporter Instance { get; private set; }

        [Inject]
        public CrashReporterInstanceHolder(ICrashReporter crashReporter)
        {
            _crashReporter = crashReporter;
        }

        public void Initialize()
        {
            Instance = _crashReporter;
        }

        public void Dispose()
        {
            Instance = null;
        }
    }
}
