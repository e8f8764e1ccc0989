/*
 * Common entry point for sending one telemetry event.
 */
namespace RALVALOR.Core.Telemetry
{
    public interface ITelemetryService
    {
        void SendEvent(TelemetryEvent telemetryEvent);
    }
}
