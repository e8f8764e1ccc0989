/*
 * A telemetry payload that is itself a string-to-object dictionary of event properties, named by
 * an enum whose ToString gives the name sent.
 */
using System.Collections.Generic;
using AccelByte.Models;

namespace RALVALOR.Core.Telemetry
{
    public class TelemetryEvent : Dictionary<string, object>, IAccelByteTelemetryPayload
    {
        public TelemetryEvent(TelemetryEventName eventName)
        {
            EventName = eventName;
        }

        public TelemetryEventName EventName { get; }

        public string GetEventName() => EventName.ToString();
    }
}
