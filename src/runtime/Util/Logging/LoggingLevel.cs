/*
 * Log severity levels, declared from Debug up to Exception.
 */
namespace RALVALOR.Core.Util.Logging
{
    public enum LoggingLevel
    {
        Debug,
        Info,
        Warning,
        Exception
    }
}
