// Stand-in for UnityEngine.Debug and its logger (Unity engine): messages go to the console.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>
    /// This interface has only Log. Unity's ILogger also has logEnabled and filterLogType, so this
    /// stub never filters messages.
    /// </summary>
    public interface ILogger
    {
        void Log(LogType logType, object message);
    }

    public class ConsoleLogger : ILogger
    {
        public void Log(LogType logType, object message)
        {
            var writer = logType == LogType.Log ? Console.Out : Console.Error;
            writer.WriteLine(message);
        }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new ConsoleLogger();

        public static void Log(object message) => unityLogger.Log(LogType.Log, message);
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => unityLogger.Log(LogType.Exception, exception);
    }
}
