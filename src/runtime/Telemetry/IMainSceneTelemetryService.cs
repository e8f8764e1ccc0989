/*
 * Sends run-start, start-of-day and end-of-run telemetry events, the last with a success status.
 */
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Telemetry
{
    public interface IMainSceneTelemetryService
    {
        void SendRunStartedEvent();
        void SendRunStartOfDayEvent(Tick tick);
        void SendEndRunEvent(SuccessStatus status);
    }
}
