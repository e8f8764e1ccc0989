// Stand-in for the AccelByte SDK (telemetry and sign-in backend, a server): the calls the game makes are accepted,
// each event is written to the log with its payload, and nothing is sent.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace AccelByte.Models
{
    public enum SettingsEnvironment
    {
        Development,
        Production
    }

    public interface IAccelByteTelemetryPayload
    {
        string GetEventName();
    }
}

namespace AccelByte.Core
{
    using AccelByte.Models;

    public class Error
    {
        public string Message { get; set; }
        public override string ToString() => Message;
    }

    public class Result
    {
        public bool IsError => Error != null;
        public Error Error { get; set; }
    }

    public class AnalyticsService
    {
        public void SendEvent(IAccelByteTelemetryPayload payload, string eventNamespace, Action<Result> onSent)
        {
            Debug.Log($"[AccelByte] {eventNamespace}.{payload.GetEventName()} {JsonConvert.SerializeObject(payload)}");
            onSent?.Invoke(new Result());
        }
    }

    public class EnvironmentSettings
    {
        public SettingsEnvironment Current { get; private set; } = SettingsEnvironment.Development;

        public void Set(SettingsEnvironment environment) => Current = environment;
    }

    public static class AccelByteSDK
    {
        public static AnalyticsService ClientAnalytics { get; } = new AnalyticsService();
        public static EnvironmentSettings Environment { get; } = new EnvironmentSettings();
    }
}
