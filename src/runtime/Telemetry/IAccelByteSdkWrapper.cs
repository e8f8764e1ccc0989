/*
 * Thin wrapper for sending AccelByte telemetry payloads to a namespace; the completion callback is
 * optional.
 */
using AccelByte.Core;
using AccelByte.Models;

namespace RALVALOR.Core.Telemetry
{
    public interface IAccelByteSdkWrapper
    {
        void SendEvent(IAccelByteTelemetryPayload newPayload, string eventNamespace, System.Action<Result> onSent = null);
    }
}
