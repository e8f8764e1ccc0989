/*
 * Formats messages with a colorized level tag, the owning type's name (bold in the editor) and the
 * current MDC key/value pairs, then writes them to one static Unity ILogger. Messages below
 * GameSettings.MinimumLoggingLevel are dropped before any formatting. Exceptions are logged at
 * Exception level and, unless reporting is skipped, passed to the crash reporter when one is set.
 */
using System;
using System.Linq;
using RALVALOR.Core.Util.CrashReporting;
using UnityEngine;

namespace RALVALOR.Core.Util.Logging
{
    public class Logger
    {
        /// <summary>
        /// Only its Name is used, as the bracketed tag on every message.
        /// </summary>
        private readonly Type _type;

        public Logger(Type type)
        {
            _type = type;
        }

        public void LogDebug(string message) => Log(message, LoggingLevel.Debug);
        public void LogInfo(string message) => Log(message, LoggingLevel.Info);
        public void LogWarning(string message) => Log(message, LoggingLevel.Warning);

        public void LogException(Exception exception)
        {
            LogException(exception, false);
        }

        public void LogException(Exception exception, bool skipReporting)
        {
            Log(exception, LoggingLevel.Exception);
            
            // With skipReporting true the exception is still logged but not sent to the crash
            // reporter.
            if (!skipReporting)
            {
                CrashReporterInstanceHolder.Instance?.Report(exception);
            }
        }
        
        public void LogException(Exception exception, string message)
        {
            Log($"{message}: {exception}", LoggingLevel.Exception);
            CrashReporterInstanceHolder.Instance?.Report(exception);
        }
        
        private void Log(object message, LoggingLevel loggingLevel)
        {
            // Relies on the enum's declared order, so levels declared before the minimum are
            // filtered out.
            if (loggingLevel < GameSettings.MinimumLoggingLevel)
            {
                return;
            }
            
            string loggingMessage = AppendPrefixes(message.ToString(), loggingLevel);

            // Debug and Info both map to LogType.Log; any other level value throws.
            var logType = loggingLevel switch
            {
                LoggingLevel.Info => LogType.Log,
                LoggingLevel.Debug => LogType.Log,
                LoggingLevel.Warning => LogType.Warning,
                LoggingLevel.Exception => LogType.Exception,
                _ => throw new ArgumentOutOfRangeException(nameof(loggingLevel), loggingLevel, null)
            };
            
            Instance.Log(logType, loggingMessage);
        }

        private string AppendPrefixes(string loggingMessage, LoggingLevel loggingLevel)
        {
            string loggingLevelString = $"[{loggingLevel.ColorizeName()}]";
            string typeString = "[" + (Application.isEditor ? _type.Name.ToBold() : _type.Name) + "]";
            
            // Each pair already starts with a space and Join adds another, so pairs a=1 and b=2
            // give " [a=1]  [b=2]" right after the type tag.
            string mdcString = 
                string.Join(" ", MDC.GetAll().Select(kvp => $" [{kvp.Key}={kvp.Value}]" ));

            return $"{loggingLevelString} {typeString}{mdcString}: {loggingMessage}";
        }

        /// <summary>
        /// Shared by every Logger, so assigning it redirects all output.
        /// </summary>
        public static ILogger Instance { private get; set; } = Debug.unityLogger;
    }
}
