/*
 * Thin wrapper over the AccelByte SDK that sends analytics events. On initialization, it points
 * the SDK at a backend environment chosen from the game's settings.
 */
using System;
using AccelByte.Core;
using AccelByte.Models;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;

namespace RALVALOR.Core.Telemetry
{
    public class AccelByteSdkWrapper : IAccelByteSdkWrapper, IInitializable
    {
        public void SendEvent(IAccelByteTelemetryPayload newPayload, string eventNamespace, Action<Result> onSent = null)
        {
            AccelByteSDK.ClientAnalytics.SendEvent(newPayload, eventNamespace, onSent);
        }
        
        public void Initialize()
        {
            SetEnvironment();
        }
        
        private static void SetEnvironment()
        {
            // Editor, Development and Beta builds all report to the Development environment, and
            // only Production goes to Production. Any other value throws before the SDK
            // environment is set.
            var environment = GameSettings.Environment switch
            {
                GameEnvironment.Editor      => SettingsEnvironment.Development,
                GameEnvironment.Development => SettingsEnvironment.Development,
                GameEnvironment.Beta        => SettingsEnvironment.Development,
                GameEnvironment.Production  => SettingsEnvironment.Production,
                _                           => throw new ArgumentOutOfRangeException()
            };

            AccelByteSDK.Environment.Set(environment);
        }
    }
}
