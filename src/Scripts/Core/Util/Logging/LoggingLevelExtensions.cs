/*
 * Maps each logging level to a hex display color. When the game settings enable colorized logging,
 * it wraps the level's name in that color; otherwise it returns the plain name.
 */
using System;

namespace RALVALOR.Core.Util.Logging
{
    public static class LoggingLevelExtensions
    {
        /// <summary>
        /// A level outside the four listed throws ArgumentOutOfRangeException, and that also
        /// surfaces through ColorizeName when coloring is on.
        /// </summary>
        public static string GetLogColor(this LoggingLevel loggingLevel)
        {
            return loggingLevel switch
            {
                LoggingLevel.Info => "#ffffff",
                LoggingLevel.Debug => "#00ff00",
                LoggingLevel.Warning => "#ffff00",
                LoggingLevel.Exception => "#ff0000",
                _ => throw new ArgumentOutOfRangeException(nameof(loggingLevel), loggingLevel, null)
            };
        }
        
        public static string ColorizeName(this LoggingLevel loggingLevel)
        {
            if (!GameSettings.ColorizeLogging)
            {
                return loggingLevel.ToString();
            }
            
            string loggingColor = loggingLevel.GetLogColor();
            return loggingLevel.ToString().AppendColor(loggingColor);
        }
    }
}
