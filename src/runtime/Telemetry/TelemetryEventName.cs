/*
 * Names of the four telemetry events.
 */
namespace RALVALOR.Core.Telemetry
{
    public enum TelemetryEventName
    {
        GameLaunched,
        RunStarted,
        RunStartOfDay,
        RunEnded
    }
}
