/*
 * Holds per-thread key-to-text context for logging: each thread sees its own dictionary, created
 * empty on first access. Values are converted with ToString when stored, so a null value throws.
 * ClearAll replaces the whole thread-local container, which empties the context for every thread,
 * not just the caller.
 */
using System.Collections.Generic;
using System.Threading;

namespace RALVALOR.Core.Util.Logging
{
    // MDC = "Mapped Diagnostic Context"
    public static class MDC
    {
        private static ThreadLocal<Dictionary<MDCKey, string>> _data;
        
        static MDC()
        {
            Initialize();
        }

        public static void Put(MDCKey key, object value)
        {
            _data.Value[key] = value.ToString();
        }

        public static string Get(MDCKey key)
        {
            _data.Value.TryGetValue(key, out string value);
            // A key that is not set yields null.
            return value;
        }

        public static void Remove(MDCKey key)
        {
            _data.Value.Remove(key);
        }

        public static void ClearAll()
        {
            Initialize();
        }
        
        public static IEnumerable<KeyValuePair<MDCKey, string>> GetAll()
        {
            // This returns the calling thread's live dictionary, not a copy, so later Put or
            // Remove calls on that thread show through it.
            return _data.Value;
        }
        
        private static void Initialize()
        {
            _data = new ThreadLocal<Dictionary<MDCKey, string>>(() => new Dictionary<MDCKey, string>());
        }
    }
}
