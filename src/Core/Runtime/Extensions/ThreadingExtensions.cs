/*
 * A debug aid that reports when a method runs on more than one thread. UnityMainThreadHolder, a
 * Zenject IInitializable, stores the thread that calls Initialize, and IsUnityMainThread compares
 * against it. Initialize must therefore run before IsUnityMainThread or Mark, or the null Instance
 * throws. ThreadDetector.Mark records, per method name, the thread labels seen and one stack trace
 * per call. It logs a single warning with all traces once a second label appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using RALVALOR.Core.Util.Logging;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Util
{
    public class ThreadDetector
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(ThreadDetector));
        private readonly Type _type;
        /// <summary>
        /// Both dictionaries are guarded by locking this one.
        /// </summary>
        private readonly IDictionary<string, ISet<string>> _threadsPerMethod = new Dictionary<string, ISet<string>>();

        private readonly IDictionary<string, IList<StackTrace>> _stackTracesPerMethod =
            new Dictionary<string, IList<StackTrace>>();

        public ThreadDetector(Type type)
        {
            _type = type;
        }

        public void Mark(string method)
        {
            lock (_threadsPerMethod)
            {
                if (!_threadsPerMethod.ContainsKey(method))
                {
                    _threadsPerMethod.Add(method, new HashSet<string>());
                }

                if (!_stackTracesPerMethod.ContainsKey(method))
                {
                    _stackTracesPerMethod.Add(method, new List<StackTrace>());
                }

                var threads = _threadsPerMethod[method];
                var count = threads.Count;
                // The main thread is labelled "Unity" and other threads use Thread.Name, which may
                // be null, so distinct unnamed threads share one null label.
                threads.Add(Thread.CurrentThread.IsUnityMainThread() ? "Unity" : Thread.CurrentThread.Name);
                _stackTracesPerMethod[method].Add(new StackTrace());
                // Fires only on the step from one label to two: a third thread adds a label but
                // logs nothing more.
                if (count == 1 && threads.Count > 1)
                {
                    Logger.LogWarning(
                        $"{_type.Name}#{method} is called by more than one thread: {string.Join(", ", threads)} \n\n" +
                        string.Join("\n\n", _stackTracesPerMethod[method]));
                }
            }
        }
    }

    public static class ThreadExtensions
    {
        public static bool IsUnityMainThread(this Thread thread)
        {
            return UnityMainThreadHolder.Instance.Equals(thread);
        }
    }

    public class UnityMainThreadHolder : IInitializable
    {
        internal static Thread Instance;

        public void Initialize()
        {
            Instance = Thread.CurrentThread;
        }
    }
}
