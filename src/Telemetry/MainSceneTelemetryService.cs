/*
 * Sends run lifecycle telemetry: run start, the start of each day and run end. CreateRunEvent
 * builds each event and stamps it with the current run's id, count and playtime. The event then
 * gets its own fields before it goes to the telemetry service.
 */
using System.Globalization;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.Run;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Telemetry
{
    public class MainSceneTelemetryService : IMainSceneTelemetryService
    {
        private readonly ITelemetryService _telemetryService;
        private readonly IRunService _runService;

        [Inject]
        public MainSceneTelemetryService(ITelemetryService telemetryService, IRunService runService)
        {
            _telemetryService = telemetryService;
            _runService = runService;
        }

        public void SendRunStartedEvent()
        {
            _telemetryService.SendEvent(CreateRunEvent(TelemetryEventName.RunStarted));
        }

        public void SendRunStartOfDayEvent(Tick tick)
        {
            var telemetryEvent = CreateRunEvent(TelemetryEventName.RunStartOfDay);
            // The day number comes from Tick.Days.
            telemetryEvent["Day"] = tick.Days;
            _telemetryService.SendEvent(telemetryEvent);
        }

        public void SendEndRunEvent(SuccessStatus status)
        {
            var telemetryEvent = CreateRunEvent(TelemetryEventName.RunEnded);
            // The enum's name is sent, not its numeric value.
            telemetryEvent["Status"] = status.ToString();
            _telemetryService.SendEvent(telemetryEvent);
        }

        private TelemetryEvent CreateRunEvent(TelemetryEventName eventName)
        {
            // The run is read at send time, so each event reflects the run as it is at that
            // moment.
            var run = _runService.Run;
            // Playtime is formatted with three decimals in the invariant culture, so 12.5 seconds
            // is sent as "12.500" in every locale, never as "12,500".
            return new TelemetryEvent(eventName)
            {
                ["RunID"] = run.RunId,
                ["RunCount"] = run.RunCount,
                ["RunPlaytimeInSeconds"] = run.RunPlayTimeInSeconds.ToString("0.000", CultureInfo.InvariantCulture)
            };
        }
    }
}
