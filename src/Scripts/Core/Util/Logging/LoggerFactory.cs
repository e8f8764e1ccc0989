/*
 * Hands out one shared Logger per type, creating it on the first request and returning the cached
 * instance afterwards.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Util.Logging
{
    public static class LoggerFactory
    {
        private static readonly IDictionary<Type, Logger> Loggers = new Dictionary<Type, Logger>();

        public static Logger GetLogger(Type type)
        {
            if (Loggers.TryGetValue(type, out var logger))
            {
                return logger;
            }

            // Dictionary Add throws on a duplicate key, so this runs only after the lookup has
            // missed.
            AddNewLoggerForType(type);
            return Loggers[type]; 
        }

        private static void AddNewLoggerForType(Type type)
        {
            Loggers.Add(type, new Logger(type));
        }
    }
}
