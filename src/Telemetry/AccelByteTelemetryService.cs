/*
 * Builds and sends telemetry events through the SDK wrapper, stamping each with user, session and
 * timing fields from the user service. A GameLaunched event is sent as soon as Zenject initializes
 * the service. That event alone also carries version, platform and environment data. Send results
 * come back asynchronously and are only logged.
 */
using System;
using System.Globalization;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Telemetry
{
    public class AccelByteTelemetryService : ITelemetryService, IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(AccelByteTelemetryService));
        
        private readonly IAccelByteSdkWrapper _accelByteSdkWrapper;
        private readonly IUserService _userService;

        [Inject]
        public AccelByteTelemetryService(IAccelByteSdkWrapper accelByteSdkWrapper, IUserService userService)
        {
            _accelByteSdkWrapper = accelByteSdkWrapper;
            _userService = userService;
        }

        // the project context starts with the game
        public void Initialize()
        {
            SendEvent(new TelemetryEvent(TelemetryEventName.GameLaunched));
        }

        public void SendEvent(TelemetryEvent telemetryEvent)
        {
            // UTC time with millisecond precision and a literal Z, formatted with the invariant
            // culture so the separators never depend on the player's locale.
            telemetryEvent["EventTimestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffZ", CultureInfo.InvariantCulture);
            telemetryEvent["UserID"] = _userService.UserId;
            telemetryEvent["SessionID"] = _userService.SessionId;
            // Playtime values are sent as strings with exactly three decimals, for example 12.5
            // seconds becomes "12.500".
            telemetryEvent["TotalPlaytimeInSeconds"] = _userService.TotalPlaytimeInSeconds.ToString("0.000", CultureInfo.InvariantCulture);
            telemetryEvent["SecondsSinceLaunch"] = _userService.SecondsSinceLaunch.ToString("0.000", CultureInfo.InvariantCulture);
            
            switch (telemetryEvent.EventName)
            {
                case TelemetryEventName.GameLaunched:
                    telemetryEvent["Version"] = GameSettings.Version;
                    telemetryEvent["VersionType"] = GameSettings.Type;
                    telemetryEvent["Platform"] = GameSettings.Platform.ToTelemetryString();
                    telemetryEvent["Environment"] = GameSettings.Environment;
                    break;
                case TelemetryEventName.RunStarted:
                case TelemetryEventName.RunStartOfDay:
                case TelemetryEventName.RunEnded:
                    break;
                
                // An event name not listed here throws before anything is sent, so each new event
                // name needs a case.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            // A failed send only logs a warning, and the event is not retried.
            _accelByteSdkWrapper.SendEvent(telemetryEvent, "ralvalor", result =>
            {
                if (result.IsError)
                    Logger.LogWarning($"Could not send {telemetryEvent.GetEventName()} event: {result.Error}");
                else
                    Logger.LogInfo($"{telemetryEvent.GetEventName()} event successfully sent");
            });
        }
    }
}
